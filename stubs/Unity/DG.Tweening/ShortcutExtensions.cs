// Stands in for DOTween's shortcut tweens the scripts call.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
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

        /// <summary>
        /// Returns nothing, where DOTween's DOKill returns how many tweens it killed.
        /// </summary>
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
            // includeDelay is ignored, as these tweens have no delay.
            foreach (Tween t in Tweens.all)
            {
                if (t.target == target)
                    t.Rewind();
            }
        }
    }
}
