using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// Provides the Unity Ads client instance used by the mediation adapter.
    /// </summary>
    public class UnityAdsClientFactory
    {
        /// <summary>
        /// Always hands back the Android Unity Ads client singleton, whatever platform this is
        /// built for.
        /// </summary>
        public static IUnityAdsClient UnityAdsInstance()
        {
            return GoogleMobileAds.Android.Mediation.UnityAds.UnityAdsClient.Instance;
        }
    }

}
