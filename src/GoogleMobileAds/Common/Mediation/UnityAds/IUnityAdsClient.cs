namespace GoogleMobileAds.Common.Mediation.UnityAds
{
	// The client that handles UnityAds mediation ad events.
	public interface IUnityAdsClient
	{
		/// <summary>
		/// Passes whether the user gave GDPR consent to Unity Ads mediation.
		/// </summary>
		void SetGDPRConsentMetaData(bool consent);
	}
}
