/*
 * First startup step. It sets up the resource manager and the app config and seeds the shared
 * random helper from the clock. It marks itself finished within OnBegin.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 初始化环境
    /// </summary>
    public class InitEnvironmentNode : ExecuteNode
    {        
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + this.GetType().Name);

            TMonoSingleton<ResMgr>.S.InitResMgr();                      

            AppConfig.S.InitAppConfig();

            // Casting the tick count to int keeps only its low 32 bits, which is enough for a
            // seed.
            RandomHelper.seed = (int)System.DateTime.Now.Ticks;

            if (AppConfig.S.dumpToFile)
            {
                
            }
            isFinish = true;
        }        
    }
}
