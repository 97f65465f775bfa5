/*
 * Wraps the Google Mobile Ads banner and interstitial objects. Start creates two hidden banners
 * and an interstitial with one reusable request, then begins loading the interstitial. Other
 * scripts show or hide banners and call LoadIntersitialAd before ShowIntersitialAd. Every public
 * method uses objects that are only created in Start.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class admob_script : MonoBehaviour
{
    private InterstitialAd interstitial;
    private AdRequest request_intersitial;
    private BannerView bannerView;
    private BannerView bannerView2;

    void Start()
    {
        RequestBanner();
        RequestInterstitial();
        LoadIntersitialAd();
	}
    private void RequestBanner()
    {
        bannerView = new BannerView("YOUR_BOTTOM_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
        AdRequest request_banner = new AdRequest.Builder().Build();
        bannerView.LoadAd(request_banner);
        // Banners load hidden and appear only when shown explicitly.
        bannerView.Hide();

        bannerView2 = new BannerView("YOUR_TOP_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
        AdRequest request_banner2 = new AdRequest.Builder().Build();
        bannerView2.LoadAd(request_banner2);
        bannerView2.Hide();
    }
    private void RequestInterstitial()
    {
        string adUnitId_intersitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adUnitId_intersitial);
        // The request is kept in a field so LoadIntersitialAd can reuse it for every load.
        request_intersitial = new AdRequest.Builder().Build();
    }

    // ////////////////////////////
    // for banners/////////////////
    // ////////////////////////////
    public void ShowTopBanner()
    {
        bannerView.Show();
    }

    public void HideTopBanner()
    {
        bannerView.Hide();
    }

    public void ShowBottomBanner()
    {
        bannerView2.Show();
    }

    public void HideBottomBanner()
    {
        bannerView2.Hide();
    }
    //Destroy banner and Intersitial Ad
    public void DestroyBannersAndIntersitial()
    {
        bannerView.Destroy();
        bannerView2.Destroy();
        interstitial.Destroy();
    }

    // ////////////////////////////
    // for Intersitial/////////////
    // ////////////////////////////
    public int LoadIntersitialAd()
    {
        // Returns 1 after starting a load when no ad is ready, and 0 when one is ready, so callers
        // show the ad only on 0.
        if (!interstitial.IsLoaded())
        {
            interstitial.LoadAd(request_intersitial);
            return 1;
        }
        else return 0;
    }

    public void ShowIntersitialAd()
    {
        
        // Showing does nothing until a load has finished.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
