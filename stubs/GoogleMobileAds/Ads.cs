// Stand-in for the mobile ad SDK: no network; loading marks an ad loaded, showing prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
            Debug.Log("MobileAds: initialized " + appId);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public string AdUnitId { get; }
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        /// <summary>
        /// Size and position are ignored here, while the real SDK uses them to lay out the banner
        /// on screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            IsShown = true;
            Debug.Log("BannerView: showing banner " + AdUnitId);
        }

        public void Show()
        {
            IsShown = true;
            Debug.Log("BannerView: showing banner " + AdUnitId);
        }

        public void Hide()
        {
            IsShown = false;
            Debug.Log("BannerView: banner hidden");
        }
    }

    public class InterstitialAd
    {
        public static int ShownCount { get; set; }
        public string AdUnitId { get; }
        private bool _isLoaded;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once here, but the real SDK loads asynchronously, so IsLoaded
            // stays false there until a response arrives.
            _isLoaded = true;
        }

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void Show()
        {
            ShownCount++;
            Debug.Log("InterstitialAd: showing interstitial " + AdUnitId);
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
