// Stand-in for the Google Mobile Ads SDK's ad request: the game's ad-loader interface only names the type.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
