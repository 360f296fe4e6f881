/*
 * Plain singleton that, when it initializes, loads the ColorConfig asset, works on an instantiated
 * copy and builds that copy's lookup lists, then answers color queries by passing them to the
 * copy. Block colors are a gradient picked by the ratio of a block count to maxBlockCount;
 * background and upgrade colors are direct lookups by index.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;
    
    public class ColorControl : TSingleton<ColorControl>
    {
        CustomColorConfig m_Config;

        float m_MaxBlockCount = 1;
        public float maxBlockCount
        {
            get { return m_MaxBlockCount; }
            set {
                m_MaxBlockCount = value;
                // Zero or negative values become 1, and the starting value is 1 too, so the
                // division in GetBlockColor never uses a non-positive divisor.
                if (m_MaxBlockCount <= 0)
                    m_MaxBlockCount = 1;
            }
        }

        public void Init()
        {
            Log.i("Init ColorModule.");
        }

        public override void OnSingletonInit()
        {
            m_Config = LoadConfig();
            m_Config.InitColor();
        }

        /// <summary>
        /// 得到一个颜色
        /// </summary>
        /// <param name="colorIndex"></param>
        /// <param name="blockCount"></param>
        /// <returns></returns>
        public Color GetBlockColor(int colorIndex, int blockCount)
        {
            // m_MaxBlockCount is a float, so this is float division: blockCount 5 with
            // maxBlockCount 20 gives t = 0.25, and counts above the maximum give t above 1. The
            // color array and t go to ColorGradientHelper.
            float t = blockCount / m_MaxBlockCount;
            return ColorGradientHelper.CalcualteColor(m_Config.GetBlockColor(colorIndex), t);
        }

        /// <summary>
        /// 得到某个颜色集合中的一个颜色
        /// </summary>
        /// <param name="colorIndex"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public Color GetColor(int colorIndex, int element)
        {
            // element indexes straight into the chosen color array, with no range handling here.
            return m_Config.GetBlockColor(colorIndex)[element];
        }
        

        /// <summary>
        /// 得到背景颜色
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Color GetBgColor(int index)
        {
            return m_Config.GetBgColor(index);
        }

        /// <summary>
        /// 颜色区间是多大
        /// </summary>
        /// <returns></returns>
        public int GetColorSize()
        {
            // The size reported is the number of background colors.
            return m_Config.bgColors.Length;
        }

        /// <summary>
        /// 得到道具颜色配置
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Color[] GetUpgradeColor(int index)
        {
            return m_Config.GetUpgradeColor(index);
        }

        private CustomColorConfig LoadConfig()
        {
            ResLoader loader = ResLoader.Allocate("ColorModule");
            var obj = loader.LoadSync("ColorConfig");
            if (!obj)
            {
                Log.e("Not Find Color Config.");
                loader.Recycle2Cache();
                return null;
            }
            CustomColorConfig config = obj as CustomColorConfig;
            // The loaded asset is copied before use, and the loader is recycled on both paths, so
            // the singleton works on its own instance.
            CustomColorConfig cfgObj = Object.Instantiate(config);
            loader.Recycle2Cache();
            return cfgObj;
        }
        
    }
}
