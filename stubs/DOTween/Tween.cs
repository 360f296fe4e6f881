// Working replacement of the DOTween tween engine's Tween, Tweener and Sequence, written from the game's calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object m_Target;
        internal float m_Duration;
        internal float m_Delay;
        internal int m_Loops = 1;
        internal Ease m_Ease;
        internal TweenCallback m_OnComplete;
        internal TweenCallback m_OnUpdate;
        internal bool m_Active = true;
        internal bool m_Playing = true;
        internal bool m_Started;
        internal float m_DelayElapsed;
        internal float m_Position;
        internal int m_CompletedLoops;
        internal float m_SequenceStart;
        internal bool m_NestedComplete;

        internal Tween()
        {
            DOTween.Add(this);
        }

        // Puts the tween at a time within one loop (0..duration).
        internal abstract void Apply(float position);

        // Captures the start values; runs when the tween first plays (after its delay).
        internal virtual void Startup()
        {
        }

        internal virtual void Rewind()
        {
            if (m_Started)
            {
                Apply(0f);
            }
            m_NestedComplete = false;
        }

        internal virtual bool IsTargetGone()
        {
            return m_Target is not null && !m_Target;
        }

        private void EnsureStarted()
        {
            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }
        }

        internal void Advance(float deltaTime)
        {
            if (m_DelayElapsed < m_Delay)
            {
                m_DelayElapsed += deltaTime;
                if (m_DelayElapsed < m_Delay)
                {
                    return;
                }
                deltaTime = m_DelayElapsed - m_Delay;
                m_DelayElapsed = m_Delay;
            }
            EnsureStarted();
            m_Position += deltaTime;
            while (m_Position >= m_Duration)
            {
                m_CompletedLoops++;
                Apply(m_Duration);
                if (m_Duration <= 0f || (m_Loops > 0 && m_CompletedLoops >= m_Loops))
                {
                    DOTween.Invoke(m_OnUpdate);
                    if (m_Active)
                    {
                        m_Active = false;
                        m_Playing = false;
                        DOTween.Invoke(m_OnComplete);
                    }
                    return;
                }
                // Restart loop: back to the start values and play again.
                m_Position -= m_Duration;
                Rewind();
            }
            Apply(m_Position);
            DOTween.Invoke(m_OnUpdate);
        }

        // Nested in a sequence: local is the time since this tween's slot began. Nested tweens play once
        // and have no callbacks of their own.
        internal void Goto(float local)
        {
            float t = local - m_Delay;
            if (t < 0f || m_NestedComplete)
            {
                return;
            }
            EnsureStarted();
            m_NestedComplete = t >= m_Duration;
            Apply(Math.Min(t, m_Duration));
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Func<Action<float>> m_Setup;
        private Action<float> m_Setter;

        // setup reads the start value and returns the setter for an eased 0..1 progress.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            m_Target = target;
            m_Duration = duration;
            m_Ease = DOTween.defaultEaseType;
            m_Setup = setup;
        }

        internal override void Startup()
        {
            m_Setter = m_Setup();
        }

        internal override void Apply(float position)
        {
            m_Setter(DOTween.Evaluate(m_Ease, m_Duration > 0f ? position / m_Duration : 1f));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_Children = new List<Tween>();

        internal void DoAppend(Tween tween)
        {
            DOTween.Remove(tween);
            tween.m_SequenceStart = m_Duration;
            m_Children.Add(tween);
            m_Duration += tween.m_Delay + tween.m_Duration;
        }

        // Sequences are only ever eased Linear: the position is the time itself.
        internal override void Apply(float position)
        {
            bool atEnd = position >= m_Duration;
            foreach (var child in m_Children)
            {
                if (atEnd)
                {
                    child.Goto(float.PositiveInfinity);
                }
                else if (position >= child.m_SequenceStart)
                {
                    child.Goto(position - child.m_SequenceStart);
                }
            }
        }

        // Last to first, so each value ends at the start value of the earliest tween that drives it.
        internal override void Rewind()
        {
            for (int i = m_Children.Count - 1; i >= 0; --i)
            {
                m_Children[i].Rewind();
            }
            m_NestedComplete = false;
        }

        internal override bool IsTargetGone()
        {
            return m_Children.Exists(child => child.IsTargetGone());
        }
    }
}
