// Stand-in for the Google Mobile Ads SDK's custom native ad event data: the game's ad-loader interface only names the type.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
