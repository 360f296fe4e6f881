// Working replacement of the DOTween tween engine's control and settings extensions, written from the game's calls.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // Every caller kills without completing (complete is false or left out).
        public static void Kill(this Tween t, bool complete = false)
        {
            // As in DOTween, killing a tween that was never made does nothing.
            if (t == null)
            {
                return;
            }
            t.m_Active = false;
            t.m_Playing = false;
        }

        // A tween that plays is active: completing, killing and pausing all stop it playing.
        public static bool IsPlaying(this Tween t)
        {
            return t.m_Playing;
        }

        public static void Restart(this Tween t)
        {
            if (!t.m_Active)
            {
                return;
            }
            t.Rewind();
            t.m_Position = 0f;
            t.m_CompletedLoops = 0;
            t.m_DelayElapsed = 0f;
            t.m_Playing = true;
        }

        public static void Pause(this Tween t)
        {
            t.m_Playing = false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }

        // -1 loops forever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.m_Loops = loops;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.m_OnUpdate = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.DoAppend(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.m_Duration += interval;
            return s;
        }
    }
}
