/*
 * While the particle system is alive, plays the collect sound whenever the particle count drops to
 * an even number between frames. For example, 5 to 4 plays the sound and 4 to 3 does not.
 */
using UnityEngine;

public class CustomParticleSystem : MonoBehaviour 
{
	private ParticleSystem ps;

    public CustomSoundManager soundManager;

	private int liveCount = 0;

	void Start () 
	{
		ps = GetComponent<ParticleSystem>();
	}
	
	void Update () 
	{
		if (ps.IsAlive())
		{
			int count = ps.particleCount;
			if (count < liveCount && count % 2 == 0)
			{
                this.soundManager.PlaySound(CustomSoundEntry.RUBY_COLLECT);
			}

			liveCount = count;
		}
	}
}
