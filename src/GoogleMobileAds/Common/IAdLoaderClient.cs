using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	// An interface for native ad loaders.
	public interface IAdLoaderClient
	{
		/// <summary>
		/// Raised when LoadAd fails. The event args describe the failure.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		// Loads an ad.
		void LoadAd(AdRequest request);
	}
}
