/*
 * Spreads the colors evenly from 0 to 1 and blends the two colors on either side of a given
 * fraction, channel by channel, alpha included. With three colors the keys sit at 0, 0.5 and 1, so
 * 0.75 gives the midpoint of colors[1] and colors[2]. A fraction of 1 or more returns the last
 * color, and the array needs at least one entry.
 */
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// 颜色渐变系统
    /// </summary>
	public class ColorGradientHelper
    {
        /// <summary>
        /// 计算某个颜色，从数组第一个颜色开始计算
        /// </summary>
        /// <param name="colors"></param>
        /// <param name="precent"></param>
        /// <returns></returns>
        public static Color CalcualteColor(Color[] colors, float precent)
        {
            if (precent >= 1)
            {
                return colors[colors.Length - 1];
            }

            // With a single color this divides by zero and gives infinity, so index becomes 0 and
            // the check below returns that color.
            float splitPercent = 1f / (colors.Length - 1);

            int index = (int) (precent / splitPercent);

            if (index >= colors.Length - 1)
            {
                return colors[colors.Length - 1];
            }

            float startPercentIndexInColorArr = splitPercent*index;

            // Position inside the segment, running from 0 at colors[index] to 1 at colors[index +
            // 1].
            float percentInPercentKey = (precent - startPercentIndexInColorArr)/splitPercent;

            Color percentKeyStartColor = colors[index];
            Color percentKeyEndColor = colors[index + 1];
            float reverPercentKeyPercent = 1 - percentInPercentKey;

            float resultR = percentKeyStartColor.r * reverPercentKeyPercent + percentKeyEndColor.r * percentInPercentKey;
            float resultG = percentKeyStartColor.g * reverPercentKeyPercent + percentKeyEndColor.g * percentInPercentKey;
            float resultB = percentKeyStartColor.b * reverPercentKeyPercent + percentKeyEndColor.b * percentInPercentKey;
            float resultA = percentKeyStartColor.a * reverPercentKeyPercent + percentKeyEndColor.a * percentInPercentKey;

            return new Color(resultR, resultG, resultB, resultA);
        }
	}
}
