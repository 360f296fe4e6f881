/*
 * Collects the string keys and integer codes used around ads and rewards: ad placement names, tags
 * for the panels that show ads, keys for saved click or upgrade data, and numeric codes for the
 * ways coins are gained. Nothing here runs logic; callers read the static fields directly.
 */
namespace SydaTia.Game
{
    public class AdDefine
    {
        /// <summary>
        /// Placement names; any lookup sees the stored text, not the field name, so spellings such
        /// as "BounsReward" must be kept as they are.
        /// </summary>
        public static string AD_PLACEMENT_MAIN_BANER = "MainBanner";
        public static string AD_PLACEMENT_TIMEREWARDDOUBLE_REWARD = "TimeReward";
        public static string AD_PLACEMENT_BOUNS_REWARD = "BounsReward";
        public static string AD_PLACEMENT_UPGRADE_ITEM_REWARD = "UpgradeItemReward";
        public static string AD_PLACEMENT_LEVELUP_DOUBLE_REWARD = "LevelUpReward";
        public static string AD_PLACEMENT_SMASH_INTER = "MainInter";
        public static string AD_PLACEMENT_REVIVE_REWARD = "ReviveReward";

        public static string AD_TAG_TIMEREWARDPANEL = "TimeRewardPanel";
        public static string AD_TAG_BOUNSPANEL = "BounsPanel";
        public static string AD_TAG_UPGRADEITEM = "UpgradeItem";
        public static string AD_TAG_LEVELUPPANEL = "LevelUpPanel";
        public static string AD_TAG_SMASH = "Smash";
        public static string AD_TAG_REVIVEPANEL = "RevivePanel";

        public static string DATA_CLICK_BOUNS = "ClickBouns";
        public static string DATA_UPGRADE_ITEM_INDEX = "UpdateItemLevelUp";
        public static string DATA_CLICK_RATEBUTTON = "ClickRate";


        /// <summary>
        /// Coin-source codes run from 2 to 5, and no field here holds 0 or 1.
        /// </summary>
        public static int GET_COIN_BLOCK = 2;
        public static int GET_COIN_UPGRADE = 3;
        public static int GET_COIN_TIMEREWARD = 4;
        public static int GET_COIN_BOUNS = 5;
    }
}
