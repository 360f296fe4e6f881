// Stand-in for the Ixberex framework's ad services (AdsMgr, AdInterface, AdDisplayer): no ad is ever ready unless a test says so.
using System;

namespace Ixberex
{
    /// <summary>
    /// One ad placement.
    /// </summary>
    public class AdInterface
    {
        public bool isAdReady
        {
            get { return AdsMgr.S.testAdReady; }
        }
    }

    public class AdsMgr : TSingleton<AdsMgr>
    {
        private AdInterface m_Ad = new AdInterface();

        internal bool testAdReady { get; private set; }

        internal bool testAdRewarded { get; private set; }

        public void Init()
        {
            Log.i("AdsMgr: stand-in, no ad network here.");
        }

        public void InitAllAdData()
        {
            Log.i("AdsMgr: no ad data to load.");
        }

        /// <summary>
        /// Every placement is alike here: ready only when a test says so.
        /// </summary>
        public AdInterface GetAdInterface(string placementID)
        {
            return m_Ad;
        }

        /// <summary>
        /// For tests only: makes every placement ready (or not), and whether a shown ad rewards.
        /// </summary>
        public void SetTestAdResult(bool ready, bool rewarded)
        {
            testAdReady = ready;
            testAdRewarded = rewarded;
        }
    }

    /// <summary>
    /// Shows an ad and reports (isShow, isReward, placementID) at once: not shown, not rewarded,
    /// unless a test made ads ready.
    /// </summary>
    public class AdDisplayer
    {
        private string m_PlacementID;
        private Action<bool, bool, string> m_OnShowResult;

        public static AdDisplayer Builder()
        {
            return new AdDisplayer();
        }

        public AdDisplayer SetPlacementID(string placementID)
        {
            m_PlacementID = placementID;
            return this;
        }

        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback)
        {
            m_OnShowResult = callback;
            return this;
        }

        public void Show(string tag)
        {
            bool isShow = AdsMgr.S.GetAdInterface(m_PlacementID).isAdReady;
            bool isReward = isShow && AdsMgr.S.testAdRewarded;
            Log.i("AdDisplayer: {0} ({1}) shown: {2}, rewarded: {3}", m_PlacementID, tag, isShow, isReward);
            if (m_OnShowResult != null)
            {
                m_OnShowResult(isShow, isReward, m_PlacementID);
            }
        }
    }
}
