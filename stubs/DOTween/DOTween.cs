// Working replacement of the DOTween tween engine's entry point and hidden updater, written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear, InOutSine, InOutFlash
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public static class DOTween
    {
        public static Ease defaultEaseType;

        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Driver;

        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureDriver();
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween tween)
        {
            EnsureDriver();
            s_Tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        internal static void KillByTarget(UnityEngine.Object target)
        {
            foreach (var tween in s_Tweens)
            {
                if (ReferenceEquals(tween.m_Target, target))
                {
                    tween.Kill();
                }
            }
        }

        private static void EnsureDriver()
        {
            if (s_Driver)
            {
                return;
            }
            // A driver that is gone means the whole scene was torn down: its tweens go with it.
            s_Tweens.Clear();
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Driver = go.AddComponent<DOTweenComponent>();
        }

        internal static void Tick(float deltaTime)
        {
            foreach (var tween in s_Tweens.ToArray())
            {
                if (!tween.m_Active)
                {
                    continue;
                }
                if (tween.IsTargetGone())
                {
                    tween.Kill();
                    continue;
                }
                if (tween.m_Playing)
                {
                    tween.Advance(deltaTime);
                }
            }
            s_Tweens.RemoveAll(t => !t.m_Active);
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            // Safe mode: a failing callback is reported and the other tweens keep running.
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // InOutFlash is approximated by the InOutSine curve (no flashes).
        internal static float Evaluate(Ease ease, float t)
        {
            return ease == Ease.Linear ? t : -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
        }
    }

    // The hidden object's behaviour: advances every active tween by the scaled frame time.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
