// Working replacement of the Ixberex framework's ids of the SDK panels, written from their callers.
namespace Ixberex
{
    public enum SDKUI
    {
        AdTestPanel = 200000,
        NativeBannerTestPanel,
        AdDisplayer,
        FBTestPanel,
        FBLoginPanel,
        FBLogoutPanel,
        FBPlayerInfoPanel,
        FBRankPanel,
        OfficialVersionAdPanel,
    }
}
