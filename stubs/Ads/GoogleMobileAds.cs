// Stand-in for the AdMob ads library: no network; an ad loads at once, shows at once and closes.
using System;

namespace GoogleMobileAds.Api
{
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

    public enum AdSize { Banner }

    public enum AdPosition { Top, Bottom }

    public class InterstitialAd
    {
        public static int ShowCount;
        public event EventHandler<EventArgs> AdClosed;
        public string AdUnitId { get; private set; }
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            ShowCount++;
            Console.WriteLine("[ad] interstitial " + AdUnitId + " shown and closed");
            loaded = false;
            if (AdClosed != null)
                AdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class BannerView
    {
        public bool IsShown { get; private set; }

        /// <summary>
        /// The ad unit, size and position are dropped, and LoadAd does nothing, so no banner is
        /// ever drawn; the real library shows a banner at the given position.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            IsShown = true;
        }

        public void Hide()
        {
            IsShown = false;
        }
    }
}
