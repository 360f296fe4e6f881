// Working replacement of the DOTween tween engine's entry point and hidden updater, written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Unset (a serialized field left at 0) falls back to OutQuad, as DOTween's ease evaluation does.
    public enum Ease
    {
        Unset, Linear, InOutSine, OutQuad, InOutFlash
    }

    public enum LogBehaviour
    {
        Default, ErrorsOnly
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Driver;
        private static bool s_HadDriver;

        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            EnsureDriver();
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            Add(sequence);
            return sequence;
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

        internal static void KillByTarget(UnityEngine.Object target, bool complete)
        {
            foreach (var tween in s_Tweens.ToArray())
            {
                if (tween.m_Active && ReferenceEquals(tween.m_Target, target))
                {
                    tween.Kill(complete);
                }
            }
        }

        private static void EnsureDriver()
        {
            if (s_Driver)
            {
                return;
            }
            // A driver that existed and is gone means the whole scene was torn down: its tweens go with it.
            if (s_HadDriver)
            {
                s_Tweens.Clear();
            }
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Driver = go.AddComponent<DOTweenComponent>();
            s_HadDriver = true;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (var tween in s_Tweens.ToArray())
            {
                if (!tween.m_Active || tween.m_Nested)
                {
                    continue;
                }
                if (tween.IsTargetGone())
                {
                    tween.Kill(false);
                    continue;
                }
                if (tween.m_Playing)
                {
                    tween.Advance(deltaTime);
                }
            }
            s_Tweens.RemoveAll(t => !t.m_Active || t.m_Nested);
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

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                // InOutFlash is approximated by the InOutSine curve (no flashes).
                case Ease.InOutFlash:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                default:
                    return -t * (t - 2f);
            }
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
