// Working replacement of the Ixberex framework's application manager base, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Boots the app on Awake (third-party config, environment, game) and turns the engine's
    /// focus/pause/quit messages into EngineEventID events.
    /// </summary>
    public class AbstractApplicationMgr<T> : TMonoSingleton<T> where T : TMonoSingleton<T>
    {
        private void Awake()
        {
            s_Instance = this as T;
            MonoSingleton.isApplicationQuit = false;
            DontDestroyOnLoad(transform.root.gameObject);

            InitThirdLibConfig();
            InitAppEnvironment();
            StartGame();
        }

        protected virtual void InitThirdLibConfig()
        {
        }

        protected virtual void InitAppEnvironment()
        {
        }

        protected virtual void StartGame()
        {
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationFocusChange, hasFocus);
        }

        private void OnApplicationQuit()
        {
            MonoSingleton.isApplicationQuit = true;
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationQuit);
        }
    }
}
