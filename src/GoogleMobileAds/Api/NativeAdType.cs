namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// It is used to specify one of the native ad templates bundled with the
    /// Google Mobile Ads SDK.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, so its underlying value is 0.
        /// </summary>
        CustomTemplate
    }
}
