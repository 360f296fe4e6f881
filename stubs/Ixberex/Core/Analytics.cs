// Stand-in for the Ixberex framework's analytics and crash-report services (DataAnalysisMgr, BuglyMgr): events are printed, nothing is sent.
using UnityEngine;

namespace Ixberex
{
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void Init()
        {
            Log.i("DataAnalysisMgr: stand-in, events are printed only.");
        }

        public void CustomEvent(string eventID, string label)
        {
            Debug.Log(string.Format("[Analytics] {0}: {1}", eventID, label));
        }
    }

    public class BuglyMgr : TSingleton<BuglyMgr>
    {
        public void Init()
        {
            Log.i("BuglyMgr: stand-in, no crash reports are sent.");
        }
    }
}
