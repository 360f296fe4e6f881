/*
 * ScriptableObject holding the color arrays edited in the asset: block color sets, background
 * colors and upgrade color sets. InitColor must run before GetBlockColor or GetUpgradeColor,
 * because it builds the two lists those methods index into; GetBgColor reads its array directly.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using System.Collections.Generic;

    [System.Serializable]
    public class CustomColorConfig : ScriptableObject
    {
        [SerializeField]
        public Color[] blockColor0;

        [SerializeField]
        public Color[] blockColor1;

        [SerializeField]
        public Color[] blockColor2;

        [SerializeField]
        public Color[] blockColor3;

        [SerializeField]
        public Color[] blockColor4;

        [SerializeField]
        public Color[] blockColor5;

        [SerializeField]
        public Color[] blockColor6;

        [SerializeField]
        public Color[] blockColor7;

        [SerializeField]
        public Color[] blockColor8;

        [SerializeField]
        public Color[] blockColor9;

        [SerializeField]
        public Color[] bgColors;

        /// <summary>
        /// Built by InitColor; its index is the color index callers pass, not the number in the
        /// field name.
        /// </summary>
        List<Color[]> list_Colors;

        [SerializeField]
        public Color[] upgradeColors1;
        [SerializeField]
        public Color[] upgradeColors2;
        [SerializeField]
        public Color[] upgradeColors3;
        [SerializeField]
        public Color[] upgradeColors4;

        List<Color[]> list_UpgradeColors;

        public void InitColor()
        {
            list_Colors = new List<Color[]>();

            list_Colors.Add(blockColor0);
            list_Colors.Add(blockColor1);
            list_Colors.Add(blockColor2);
            // Only six sets go in. List index 3 returns blockColor4, 4 returns blockColor5 and 5
            // returns blockColor9, while blockColor3, 6, 7 and 8 cannot be reached through
            // GetBlockColor.
            list_Colors.Add(blockColor4);
            list_Colors.Add(blockColor5);
            list_Colors.Add(blockColor9);

            list_UpgradeColors = new List<Color[]>();
            // Upgrade id 0 returns upgradeColors1, so ids run from 0 to 3.
            list_UpgradeColors.Add(upgradeColors1);
            list_UpgradeColors.Add(upgradeColors2);
            list_UpgradeColors.Add(upgradeColors3);
            list_UpgradeColors.Add(upgradeColors4);
        }


        /// <summary>
        /// 得到颜色配置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Color[] GetBlockColor(int id)
        {
            return list_Colors[id];
        }

        /// <summary>
        /// 得到背景颜色
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Color GetBgColor(int index)
        {
            return bgColors[index];
        }

        /// <summary>
        /// 得到升级颜色
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Color[] GetUpgradeColor(int id)
        {
            return list_UpgradeColors[id];
        }
    }
}
