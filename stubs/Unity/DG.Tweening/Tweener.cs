// Stands in for DOTween's Tweener.
namespace DG.Tweening
{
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
}
