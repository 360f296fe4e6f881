/*
 * Registers UI panels with UIDataTable in two stages. The static RegisterStaticPanel calls
 * SetABMode(false) and registers only the logo panel. When the component wakes, OnComAwake calls
 * SetABMode(true) and registers the full set of engine, SDK and game panels. Both paths first set
 * the same prefix pattern, with a {0} slot, for PanelData and PageData. Each panel path is then
 * given relative to that prefix.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class UIDataModule : AbstractModule
    {
        public UIDataModule()
        {

        }

        public static void RegisterStaticPanel()
        {
            // Sets the prefixes itself, because as a static method it cannot rely on OnComAwake
            // having set them.
            InitUIPath();

            // SetABMode is called before each group of AddPanelData calls. It is false here and
            // true in RegisterAllPanel.
            UIDataTable.SetABMode(false);
            // LogoPanel is the only UIID panel registered here, and RegisterAllPanel does not add
            // it again.
            UIDataTable.AddPanelData(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, 0);
        }

        protected override void OnComAwake()
        {
            // The prefixes are in place before any panel is registered below.
            InitUIPath();
            RegisterAllPanel();
        }

        private static void InitUIPath()
        {
            // Static fields, so this one value is shared by every PanelData and PageData, and both
            // get the same pattern.
            PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
            PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
        }

        private void RegisterAllPanel()
        {
            UIDataTable.SetABMode(true);

            // Each call passes an id, null, a path relative to the prefix, a flag and a number.
            // The engine panels come first, then the SDK panels, then the game panels from UIID.
            UIDataTable.AddPanelData(EngineUI.FloatMessagePanel, null, "Common/FloatMessagePanel", true, 1);
            UIDataTable.AddPanelData(EngineUI.MsgBoxPanel, null, "Common/MsgBoxPanel", true, 1);
            UIDataTable.AddPanelData(EngineUI.HighlightMaskPanel, null, "Guide/HighlightMaskPanel", true, 0);
            UIDataTable.AddPanelData(EngineUI.GuideHandPanel, null, "Guide/GuideHandPanel", true, 0);
            UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "Common/MaskPanel", true, 1);
            UIDataTable.AddPanelData(EngineUI.ColorFadeTransition, null, "Common/ColorFadeTransition", true, 1);
            UIDataTable.AddPanelData(SDKUI.AdTestPanel, null, "Common/AdTestPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.NativeBannerTestPanel, null, "Common/NativeBannerTestPanel", true, 0);
            // The only registration in this method that passes false for the flag.
            UIDataTable.AddPanelData(SDKUI.AdDisplayer, null, "Common/AdDisplayer", false, 1);
            UIDataTable.AddPanelData(SDKUI.FBTestPanel, null, "Common/FBTestPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBLoginPanel, null, "Facebook/FBLoginPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBLogoutPanel, null, "Facebook/FBLogoutPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBPlayerInfoPanel, null, "Facebook/FBPlayerInfoPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.FBRankPanel, null, "Facebook/FBRankPanel", true, 0);
            UIDataTable.AddPanelData(SDKUI.OfficialVersionAdPanel, null, "Common/OfficialVersionAdPanel", true, 0);
            // Game panels from UIID. Among them, only WorldUIPanel passes 1 as the last argument.
            UIDataTable.AddPanelData(UIID.HomePanel, null, "GamePanel/HomePanel", true, 0);
            UIDataTable.AddPanelData(UIID.GamePanel, null, "GamePanel/GamePanel", true, 0);
            UIDataTable.AddPanelData(UIID.WorldUIPanel, null, "GamePanel/WorldUIPanel", true, 1);
            UIDataTable.AddPanelData(UIID.EditorPanel, null, "GamePanel/EditorPanel", true, 0);
            UIDataTable.AddPanelData(UIID.DebugPanel, null, "GamePanel/DebugPanel", true, 0);
            UIDataTable.AddPanelData(UIID.TimeRewardPanel, null, "GamePanel/TimeRewardPanel", true, 0);
            UIDataTable.AddPanelData(UIID.BounsPanel, null, "GamePanel/BounsPanel", true, 0);
            UIDataTable.AddPanelData(UIID.RatePanel, null, "GamePanel/RatePanel", true, 0);
            UIDataTable.AddPanelData(UIID.LevelUpPanel, null, "GamePanel/LevelUpPanel", true, 0);
            UIDataTable.AddPanelData(UIID.RevivePanel, null, "GamePanel/RevivePanel", true, 0);
            UIDataTable.AddPanelData(UIID.RewardPanel, null, "GamePanel/RewardPanel", true, 0);
        }
    }
}
