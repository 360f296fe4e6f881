/*
 * Overrides three AbstractApplicationMgr hooks. InitThirdLibConfig sets 60 fps and DOTween
 * defaults, then initialises the SDK managers. InitAppEnvironment keeps the screen from sleeping.
 * StartGame calls GameMgr.S.InitGameMgr.
 */
using UnityEngine;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    [TMonoSingleton("[App]/ApplicationMgr")]
    public class ApplicationMgr : AbstractApplicationMgr<ApplicationMgr>
    {
        public ApplicationMgr()
        {
        }

        protected override void InitThirdLibConfig()
        {
            Application.targetFrameRate = 60;
            // Arguments are recycleAllByDefault false, useSafeMode true, and logging of errors
            // only.
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
            // Only tweens that call no SetEase use this ease. Ball sets one on every tween.
            DOTween.defaultEaseType = Ease.Linear;

            InitSDK();
        }

        private void InitSDK()
        {
            TSingleton<BuglyMgr>.S.Init();
            
            TMonoSingleton<DataAnalysisMgr>.S.Init();
            TSingleton<AdsMgr>.S.Init();
            TSingleton<SocialMgr>.S.Init();
            TSingleton<FacebookSocialAdapter>.S.Init();
        }

        protected override void InitAppEnvironment()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        protected override void StartGame()
        {
            GameMgr.S.InitGameMgr();
        }
    }
}
