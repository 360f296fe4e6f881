using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client contract for app-wide ad SDK setup, volume and mute.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Client method
        void Initialize(string appId);
        // Provides hints about the state of the application.
        void SetApplicationVolume(float volume);
        // Mutes or unmutes this application.
        void SetApplicationMuted(bool muted);
    }
}
