using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Asset keys given to GetText and GetImageByteArray depend on the template, which
    /// GetTemplateId identifies. GetAvailableAssetNames lists the keys this ad has.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // This method returns the template id for a custom native template ad.
        // Used to determine how to render a CustomNativeTemplateAd.
        string GetTemplateId();

        // This method returns the bytes for an asset corresponding to the key.
        byte[] GetImageByteArray(string key);

        // This method returns a list of all available assets.
        List<string> GetAvailableAssetNames();

        // This method returns the string corresponding to the specified key.
        string GetText(string key);

        // This method gets called whenever there is a click on the asset name.
        void PerformClick(string assetName);

        // This method records an impression of the ad.
        void RecordImpression();
    }
}
