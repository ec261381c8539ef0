// Stands in for DOTween's Tween, run over game time after Update.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only four of DOTween's eases exist, and Eased treats any other value as Linear.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public delegate void TweenCallback();

    public class Tween
    {
        /// <summary>
        /// onComplete is the only callback, and DOTween's others, such as onUpdate and onRewind,
        /// are absent.
        /// </summary>
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true, backwards, started, playing = true, killed;

        float Total => loops < 0 ? float.MaxValue : duration * loops;

        public void PlayBackwards()
        {
            backwards = true;
            playing = true;
        }

        internal void Step(float dt)
        {
            if (!started)
            {
                from = get();
                started = true;
            }
            elapsed = backwards ? Math.Max(0, elapsed - dt) : Math.Min(Total, elapsed + dt);
            Apply();
            if (backwards ? elapsed <= 0 : elapsed >= Total)
            {
                playing = false;
                if (!backwards)
                    Finish();
            }
        }

        internal void Finish()
        {
            if (onComplete != null)
                Engine.Guard(() => onComplete());
            killed |= autoKill;
        }

        internal void Apply()
        {
            int loop = (int)(elapsed / duration);
            float t = elapsed / duration - loop;
            if (loops > 0 && loop >= loops)
            {
                loop = loops - 1;
                t = 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1 - t;
            Vector3 offset = loopType == LoopType.Incremental ? (to - from) * loop : Vector3.zero;
            set(from + offset + (to - from) * Eased(t));
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2 - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            }
            return t;
        }

        internal void Rewind()
        {
            if (started)
            {
                elapsed = 0;
                backwards = false;
                Apply();
            }
            playing = false;
        }

        internal void Complete()
        {
            elapsed = Total;
            Apply();
            Finish();
        }
    }
}
