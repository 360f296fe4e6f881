// Working replacement of the Ixberex framework's floating message, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// Shows a short text on the float message panel, above the other panels.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel(EngineUI.FloatMessagePanel, msg);
        }
    }
}
