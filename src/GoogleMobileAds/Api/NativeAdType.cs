using System;

namespace GoogleMobileAds.Api
{
    // Type of native ad to receive.
    public enum NativeAdType
    {
        // A custom template ad as defined by
        // https://support.google.com/dfp_premium/answer/2431240
        CustomTemplate
    }
}
