// Working replacement of the Ixberex framework's mask panel, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// The shade opened beneath a dialog (AbstractPanel.OpenDependPanel); it closes with the last
    /// dialog that depends on it.
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
    }
}
