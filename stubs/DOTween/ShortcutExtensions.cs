// Working replacement of the DOTween tween engine's Transform shortcuts, written from the game's calls.
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = ValuePlugins.Lerp(from, endValue, p);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p =>
                {
                    Vector3 v = target.localPosition;
                    v.y = ValuePlugins.Lerp(from, endValue, p);
                    target.localPosition = v;
                };
            });
        }

        // Adds its own change on top of whatever else moves the transform.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 applied = Vector3.zero;
                return p =>
                {
                    Vector3 now = byValue * p;
                    target.localPosition = target.localPosition + (now - applied);
                    applied = now;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = ValuePlugins.Lerp(from, endValue, p);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localScale.y;
                return p =>
                {
                    Vector3 v = target.localScale;
                    v.y = ValuePlugins.Lerp(from, endValue, p);
                    target.localScale = v;
                };
            });
        }

        // Turns the world rotation to the given euler angles the shortest way.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // This stub takes no rotate-mode argument, so it covers only the default fast mode of
            // DOTween's DORotate.
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 delta = new Vector3(ValuePlugins.DeltaAngle(from.x, endValue.x),
                    ValuePlugins.DeltaAngle(from.y, endValue.y), ValuePlugins.DeltaAngle(from.z, endValue.z));
                return p => target.eulerAngles = from + delta * p;
            });
        }

        // Kills the running tweens whose target is this component.
        public static void DOKill(this Component target)
        {
            // DOTween's DOKill takes a complete flag and returns how many tweens it killed. This
            // stub never completes the tweens and returns nothing.
            DOTween.KillByTarget(target);
        }
    }
}
