// Working replacement of the Ixberex framework's small helpers (time, time format, currency format, random), written from their callers.
using System;
using System.Text;

namespace Ixberex
{
    public static class Helper
    {
        private static readonly long s_StartSecond = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>
        /// Seconds since 1970-01-01 UTC on the player's clock: the start time plus the real time
        /// the player has run since.
        /// </summary>
        public static long GetCurrentTimeSecond()
        {
            return s_StartSecond + (long)UnityEngine.Time.realtimeSinceStartup;
        }
    }

    public static class DateFormatHelper
    {
        /// <summary>
        /// "mm:ss" under an hour, "h:mm:ss" from an hour on; negative counts show as zero.
        /// </summary>
        public static string FormatTime(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            int hours = seconds / 3600;
            int minutes = seconds % 3600 / 60;
            int secs = seconds % 60;
            if (hours > 0)
            {
                return string.Format("{0}:{1:D2}:{2:D2}", hours, minutes, secs);
            }
            return string.Format("{0:D2}:{1:D2}", minutes, secs);
        }
    }

    public static class BigIntHelper
    {
        /// <summary>
        /// Separates the digits of an integer string with commas every groupSize digits from the
        /// right, e.g. ("1234567", 3) gives "1,234,567"; a minus sign is kept.
        /// </summary>
        public static string Convert2CurrencyFormat(string number, int groupSize)
        {
            int start = number.StartsWith("-") ? 1 : 0;
            StringBuilder builder = new StringBuilder(number);
            for (int i = number.Length - groupSize; i > start; i -= groupSize)
            {
                builder.Insert(i, ',');
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// The game's random numbers: the engine's seedable generator.
    /// </summary>
    public static class RandomHelper
    {
        public static int seed
        {
            set { UnityEngine.Random.InitState(value); }
        }

        /// <summary>
        /// min inclusive, max exclusive (min when max &lt;= min).
        /// </summary>
        public static int Range(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        public static float Range(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }
    }
}
