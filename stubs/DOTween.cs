// Stand-in for the DOTween tween library (DG.Tweening): a punch moves a transform out and back,
// advanced by the host's frame loop through ManualUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private class Punch
        {
            public Transform target;
            public Vector3 start;
            public Vector3 punch;
            public float duration;
            public float elapsed;

            // Out to the punch at half time, back at the start at the end.
            public void Apply() => this.target.localPosition = this.start + this.punch * MathF.Sin(MathF.PI * Math.Min(this.elapsed / this.duration, 1f));
        }

        private static readonly List<Punch> tweens = new List<Punch>();

        internal static void Add(Transform target, Vector3 punch, float duration)
        {
            Console.WriteLine("punch " + target.name);
            tweens.Add(new Punch { target = target, start = target.localPosition, punch = punch, duration = duration });
        }

        // Ends the target's tweens; complete puts the target at each tween's end first.
        public static int Kill(object target, bool complete = false)
        {
            List<Punch> ended = tweens.FindAll(t => t.target == target);
            foreach (Punch tween in ended)
            {
                if (complete)
                {
                    tween.elapsed = tween.duration;
                    tween.Apply();
                }
                tweens.Remove(tween);
            }
            return ended.Count;
        }

        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Punch tween in tweens.ToArray())
            {
                tween.elapsed += deltaTime;
                tween.Apply();
                if (tween.elapsed >= tween.duration)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static void DOPunchPosition(this Transform target, Vector3 punch, float duration) => DOTween.Add(target, punch, duration);
    }
}
