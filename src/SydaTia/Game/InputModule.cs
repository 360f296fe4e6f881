using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Keyboard input: the back key goes to the open panels from the top until one keeps it, F1
    /// opens the level editor and F2 the debug panel.
    /// </summary>
    public class InputModule : AbstractModule
    {
        public InputModule()
        {
        }

        public override void OnComUpdate(float dt)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackKeyDown();
            }

            if (Input.GetKeyDown(KeyCode.F1))
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.EditorPanel);
            }

            if (Input.GetKeyDown(KeyCode.F2))
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.DebugPanel);
            }
        }

        private void OnBackKeyDown()
        {
            var panels = TMonoSingleton<UIMgr>.S.openPanels;
            for (int i = panels.Count - 1; i >= 0; --i)
            {
                if (panels[i].OnBackKeyDown() == BackKeyCodeResult.PROCESS_AND_BLOCK)
                {
                    return;
                }
            }
        }
    }
}
