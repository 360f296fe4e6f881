using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The tables the table module loads at start, in this order.
    /// </summary>
    public static class TDTableConfig
    {
        public static TDTableMetaData[] preLoadTableArray = new TDTableMetaData[]
        {
            TDLanguageTable.metaData,
            TDConstTable.metaData,
            TDRemoteConfigTable.metaData,
            TDBlockTable.metaData,
            TDBallTable.metaData,
            TDUpgradeTable.metaData,
            TDLevelTable.metaData,
        };
    }
}
