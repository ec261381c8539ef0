// Stands in for DOTween: the shortcut tweens the scripts call, run over game time after Update.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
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

    public class Tweener : Tween
    {
        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // -1 loops for ever.
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }
    }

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

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweens.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            Tweens.Add(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Tweens.Add(target, () => new Vector3(target.localPosition.y, 0), v => target.localPosition = new Vector3(target.localPosition.x, v.x, target.localPosition.z), new Vector3(endValue, 0), duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            Tweens.Add(target, () => target.localPosition, v => target.anchoredPosition = new Vector2(v.x, v.y), new Vector3(endValue.x, endValue.y), duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Tweens.Add(target, () => new Vector3(target.color.a, 0), v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0), duration);

        public static void DOKill(this Component target, bool complete = false)
        {
            foreach (Tween t in Tweens.all.ToArray())
            {
                if (t.target == target && !t.killed)
                {
                    if (complete)
                        t.Complete();
                    t.killed = true;
                }
            }
        }

        // Puts the target's tweens back to their start values and pauses them.
        public static void DORewind(this Component target, bool includeDelay = true)
        {
            foreach (Tween t in Tweens.all)
            {
                if (t.target == target)
                    t.Rewind();
            }
        }
    }
}

namespace DG.Tweening.Core
{
    // Holds nothing the scripts use; present so that their `using` compiles.
    internal static class Placeholder
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    // Holds nothing the scripts use; present so that their `using` compiles.
    internal static class Placeholder
    {
    }
}
