 namespace GoogleMobileAds.Common
 {
    // Entry point for the Google Mobile Ads library. The IMobileAdsClient interface defines the desktop
    // API for the MobileAds class. See MobileAds for more information.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
        /// <summary>
        /// As in the Google Mobile Ads SDK, volume runs from 0 for silent to 1 for full.
        /// </summary>
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
        void SetiOSAppPauseOnBackground(bool pause);
    }
 }
