namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when an ad request failed.
        /// </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Returns nothing; success or failure arrives only through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
