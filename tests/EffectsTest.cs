/*
 * Checks the ruby particles' sound and the gift's rotator by setting particle counts and stepping
 * frames in a Scene.
 */
using UnityEngine;
using Xunit;

public class EffectsTest : SceneTest
{
    [Fact]
    public void RubyParticlesSoundWhenTheCountDropsToAnEvenNumber()
    {
        Scene scene = new Scene();
        ParticleSystem particles = scene.Find("Ruby").GetComponent<ParticleSystem>();

        // 5→4 and 3→2 land on even counts, while 2→6 is a rise, so two sounds play.
        foreach (int count in new[] { 5, 4, 3, 2, 6 })
        {
            particles.particleCount = count;
            scene.Frames(1);
        }
        Assert.Equal(2, this.Count("sound RUBY_COLLECT pitch 1"));
    }

    [Fact]
    public void RotatorSpinsAboutItsParentsUpAndSlowsToMinSpeed()
    {
        Scene scene = new Scene();
        Transform gift = scene.Find("Gift").transform;

        scene.Frames(2);
        Assert.Equal(new Vector3(0, 99.95f, 0), gift.localEulerAngles);

        scene.Frames(1000);
        float before = gift.localEulerAngles.y;
        scene.Frames(1);
        Assert.Equal(1, gift.localEulerAngles.y - before, 3);

        // Off then on sends OnEnable, after which one frame turns 50 degrees again instead of 1.
        gift.gameObject.SetActive(false);
        gift.gameObject.SetActive(true);
        before = gift.localEulerAngles.y;
        scene.Frames(1);
        Assert.Equal(50, gift.localEulerAngles.y - before, 3);
    }
}
