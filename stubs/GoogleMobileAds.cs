// Stand-in for the Google Mobile Ads plug-in: no ad service is reached. A load succeeds at once, and
// every call prints one line naming its ad unit and what happened.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class BannerView
    {
        readonly string adUnitId;

        /// <summary>
        /// Size and position are ignored in this stub, unlike the plug-in, which places a banner of
        /// that size at that position.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine("banner " + adUnitId + " loaded");
        public void Show() => Console.WriteLine("banner " + adUnitId + " shown");
        public void Hide() => Console.WriteLine("banner " + adUnitId + " hidden");
        public void Destroy() => Console.WriteLine("banner " + adUnitId + " destroyed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public bool IsLoaded() => loaded;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("interstitial " + adUnitId + " loaded");
        }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("interstitial " + adUnitId + " shown");
        }

        public void Destroy() => Console.WriteLine("interstitial " + adUnitId + " destroyed");
    }
}
