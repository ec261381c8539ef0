// Stands in for DOTween's tween manager: steps the live tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class Tweens
    {
        internal static readonly List<Tween> all = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            Tweener t = new Tweener { target = target, get = get, set = set, to = to, duration = duration };
            all.Add(t);
            return t;
        }

        // Tweens of destroyed targets are dropped.
        internal static void Update(float dt)
        {
            foreach (Tween t in all.ToArray())
            {
                if (t.target == null)
                    t.killed = true;
                else if (t.playing && !t.killed)
                    t.Step(dt);
            }
            all.RemoveAll(t => t.killed);
        }
    }
}
