// Working replacement of the Ixberex framework's panel registry, written from its callers.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    public static class UIDataTable
    {
        private static bool s_IsABMode;
        private static Dictionary<int, PanelData> s_PanelDataMap = new Dictionary<int, PanelData>();

        /// <summary>
        /// Applies to the panels added after it.
        /// </summary>
        public static void SetABMode(bool isABMode)
        {
            s_IsABMode = isABMode;
        }

        public static void AddPanelData<T>(T uiID, Type panelType, string path, bool isSingleton, int cacheCount)
        {
            int id = Convert.ToInt32(uiID);
            s_PanelDataMap[id] = new PanelData(id, panelType, path, isSingleton, cacheCount, s_IsABMode);
        }

        public static PanelData GetPanelData(int uiID)
        {
            PanelData data;
            s_PanelDataMap.TryGetValue(uiID, out data);
            return data;
        }
    }
}
