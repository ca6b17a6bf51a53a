namespace GoogleMobileAds.Api
{
    // An enumeration for expressing gender in targeting.
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default for an unset Gender field.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
