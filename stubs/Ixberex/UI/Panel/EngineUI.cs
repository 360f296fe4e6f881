// Working replacement of the Ixberex framework's ids of its own panels, written from their callers.
namespace Ixberex
{
    /// <summary>
    /// Framework panels; the game's UIID stays below 100000 and SDKUI starts at 200000.
    /// </summary>
    public enum EngineUI
    {
        FloatMessagePanel = 100000,
        MsgBoxPanel,
        HighlightMaskPanel,
        GuideHandPanel,
        MaskPanel,
        ColorFadeTransition,
    }
}
