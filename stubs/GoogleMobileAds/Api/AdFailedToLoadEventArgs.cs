// Stand-in for the Google Mobile Ads SDK's load-failure event data: the game's ad-loader interface only names the type.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
