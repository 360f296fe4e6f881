/*
 * Places an icon and a text side by side, centered as a pair on x = 0 of their parent, using their
 * preferred widths.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UICenterHelper
    {
        /// <summary>
        /// center image with text
        /// </summary>
        /// <param name="offset">icon和文本之间的间隔</param>
        public static void CenterImageWithText(Image img, Text text, float offset)
        {
            float textWidth = text.preferredWidth;
            float imgWidth = img.preferredWidth;
            float totalWidth = textWidth + imgWidth + offset;
            // Example: text 100, icon 40 and gap 10 give a total of 150 and a start of -75. The
            // icon's center goes to x = -55, and the text gets x = -25, where it begins after the
            // gap.
            float startX = -totalWidth * 0.5f;

            Vector3 pos = img.transform.localPosition;
            pos.x = startX + imgWidth * 0.5f;
            img.transform.localPosition = pos;

            pos = text.transform.localPosition;
            pos.x = startX + imgWidth + offset;
            text.transform.localPosition = pos;
        }
    }
}
