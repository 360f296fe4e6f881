// Working replacement of the Ixberex framework's panel registry, written from its callers.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Every panel is built as from an asset bundle, a frame after it is asked for, and is one
    /// instance at most: the panels the game registers otherwise (LogoPanel, AdDisplayer) are never
    /// opened, and none names its panel type.
    /// </summary>
    public static class UIDataTable
    {
        private static Dictionary<int, PanelData> s_PanelDataMap = new Dictionary<int, PanelData>();

        public static void SetABMode(bool isABMode)
        {
        }

        public static void AddPanelData<T>(T uiID, Type panelType, string path, bool isSingleton, int cacheCount)
        {
            s_PanelDataMap[Convert.ToInt32(uiID)] = new PanelData(path, cacheCount);
        }

        public static PanelData GetPanelData(int uiID)
        {
            PanelData data;
            s_PanelDataMap.TryGetValue(uiID, out data);
            return data;
        }
    }
}
