/*
 * Constant string keys named for text entries such as grades, Collect, Level, LevelUp, Bouns,
 * Toptip and totals. Callers pass each value literally, so changing a value changes the key looked
 * up, while renaming a constant does not.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class LanguageDefine
    {
        public const string LANGUAGE_PERFERT = "Grade_perfect";
        public const string LANGUAGE_PERFERTS = "Grade_perfects";
        public const string LANGUAGE_GOOD = "Grade_good";
        public const string LANGUAGE_GREAT = "Grade_great";
        public const string LANGUAGE_BAD = "Grade_bad";
        public const string LANGUAGE_COLLECT = "Collect";
        public const string LANGUAGE_LEVEL = "Level";
        public const string LANGUAGE_LEVELUP = "LevelUp";
        public const string LANGUAGE_BOUNS = "Bouns";
        public const string LANGUAGE_TOPTIP = "Toptip";
        public const string LANGUAGE_MAXPERFERT = "MaxPerfert";
        public const string LANGUAGE_PERFERTMAP = "PerfertMap";
        public const string LANGUAGE_TOTALBLOCK = "TotalBlock";
    }
}
