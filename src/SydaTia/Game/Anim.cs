/*
 * Static helpers that build DOTween sequences for looping UI motion: a breathing scale pulse, a
 * grow-in from 90%, a side-to-side rotation wobble and a vertical stretch. Each method creates its
 * sequence, starts it and returns it. The caller owns the returned tween and must Kill it to stop
 * the motion. A loop of -1 repeats forever.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class Anim
    {
        public static Sequence PlayBreathEffect(Transform transform, float duration, int loop = -1)
        {
            // The base scale is read at call time, so the pulse is built around whatever scale the
            // transform has when this runs.
            Vector3 tmp = transform.localScale;
            Vector3 tmpSmall = tmp * 0.95f;

            // Starting at 95% makes each loop seamless: with scale 1 it goes from 0.95 to 1.1 and
            // back to 0.95, then repeats.
            transform.localScale = tmpSmall;
            var sequence = DOTween.Sequence()
                .Append(transform.DOScale(tmp * 1.1f, duration).SetEase(Ease.InOutSine)).Append(
                    transform.DOScale(tmpSmall, duration)
                        .SetEase(Ease.InOutSine))
                .SetLoops(loop).SetEase(Ease.Linear);

            return sequence;
        }

        public static Sequence PlayShowOutEffect(Transform transform, TweenCallback completeCallback, float dur,
            int loop = 1)
        {
            Vector3 src = transform.localScale;
            Vector3 srcSmall = src * 0.9f;
            // The transform snaps to 90% and eases back to its original scale; completeCallback
            // runs once the whole sequence, loops included, has finished.
            transform.localScale = srcSmall;

            var sequence = DOTween.Sequence()
                .Append(transform.DOScale(src, dur).SetEase(Ease.InOutFlash))
                .OnComplete(completeCallback)
                .SetLoops(loop);

            return sequence;
        }

        public static Sequence PlayGamePlayEffect(Transform transform, float radius, float duration, int loop = -1)
        {
            // Rotates to +radius degrees on z, then swings to -radius over twice the time so both
            // sides move at the same rate, then returns to 0, after a first delay of 1 second.
            var sequence = DOTween.Sequence()
                .Append(transform.DORotate(new Vector3(0, 0, radius), duration).SetEase(Ease.InOutSine)).Append(
                    transform.DORotate(new Vector3(0, 0, -radius), duration * 2).SetEase(Ease.InOutSine)).Append(
                    transform.DORotate(new Vector3(0, 0, 0), duration).SetEase(Ease.InOutSine))
                .SetLoops(loop).SetEase(Ease.Linear).SetDelay(1f);
            return sequence;
        }

        public static Sequence PlayQuickScaleEffect(Transform transform, float duration, int loop = -1)
        {            
            // The Y targets are absolute (1.1, then 1), not relative to the current scale, and the
            // return step waits 0.1 s before it starts.
            var sequence = DOTween.Sequence()
                .Append(transform.DOScaleY(1.1f, duration).SetEase(Ease.InOutSine)).Append(
                    transform.DOScaleY(1f, duration).SetEase(Ease.InOutSine).SetDelay(0.1f))                                        
                .SetLoops(loop).SetEase(Ease.Linear);
            return sequence;
        }
    }
}
