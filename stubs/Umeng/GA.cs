// Stand-in for the Umeng analytics SDK: prints the events.
using UnityEngine;

namespace Umeng
{
    public class GA
    {
        // The game casts its own coin source codes (2..5) to this.
        public enum BonusSource
        {
            Source2 = 2, Source3, Source4, Source5
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Debug.Log(string.Format("[Umeng] Bonus {0} from {1}", coin, source));
        }
    }
}
