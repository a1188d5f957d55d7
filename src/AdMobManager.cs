using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Ads are used only when GameManager.FULLVERSION is false.
/// </summary>
public class AdMobManager : MonoBehaviour
{
    public static AdMobManager Instance;
    private BannerView bannerAD;
    private InterstitialAd interstitialAD;

    private readonly string appID = "YOUR_ADMOB_APP_ID";
    private readonly string bannerID = "YOUR_ADMOB_BANNER_UNIT_ID";
    private readonly string interstitialID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    void Awake()
    {
        // The most recently woken instance replaces Instance.
        Instance = this;
    }

    void Start()
    {
        if (GameManager.Instance.FULLVERSION == false)
        {
            MobileAds.Initialize(appID);
        }
    }

    public void ShowBannerAD()
    {
        // The first call creates and loads a top banner. Later calls only show the existing
        // banner, even in the full version.
        if (GameManager.Instance.FULLVERSION == false && bannerAD == null)
        {
            bannerAD = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
            AdRequest request = new AdRequest.Builder().Build();
            bannerAD.LoadAd(request);
        }
        else if (bannerAD != null)
        {
            bannerAD.Show();
        }
    }

    public void HideBannerAD()
    {
        if (bannerAD != null)
        {
            bannerAD.Hide();
        }
    }

    /// <summary>
    /// Each call replaces the previous interstitial object with a new request.
    /// </summary>
    public void LoadInterstitialAD()
    {
        if (GameManager.Instance.FULLVERSION == false)
        {
            interstitialAD = new InterstitialAd(interstitialID);
            AdRequest request = new AdRequest.Builder().Build();
            interstitialAD.LoadAd(request);
        }
    }

    public void ShowInterstitialAD()
    {
        // Nothing is shown until the ad has finished loading.
        if (GameManager.Instance.FULLVERSION == false && interstitialAD != null && interstitialAD.IsLoaded())
        {
            interstitialAD.Show();
        }
    }
}
