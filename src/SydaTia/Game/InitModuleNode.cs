/*
 * Startup step that creates the game modules and services in a fixed order and finishes within a
 * single OnBegin call. The database module and the player info manager are stored on GameMgr so
 * later code can reach them. The PlayerInfoMgr constructor loads the saved player data and may
 * give a first-run reward.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 初始化系统模块
    /// </summary>
    public class InitModuleNode : ExecuteNode
    {
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + this.GetType().Name);

			TSingleton<AdsMgr>.S.InitAllAdData ();
            //初始化UI模块  
            GameMgr.S.AddCom<UIDataModule>();

            //初始化输入模块
            GameMgr.S.AddCom<InputModule>();
  
            //database module
            GameMgr.S.databaseModule = GameMgr.S.AddCom<DatabaseModule>();

            //player info mgr
		    GameMgr.S.playerInfoMgr = new PlayerInfoMgr ();

            //添加通用资源加载模块
            GameMgr.S.AddCom<CommonResModule>();

            //gameplaymgr
            GameMgr.S.AddCom<GameplayMgr>();

            //socialmgr
			TSingleton<SocialModule>.S.InitSocialModule();

			//sign
			TSingleton<SignSystem>.S.InitSignSystem ();

			//security
			TSingleton<SecurityMgr>.S.DoSecurityChecker();

            // Nothing here is asynchronous, so the step ends at once.
            isFinish = true;
        }               
    }

}
