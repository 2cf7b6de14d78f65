// Stand-in for the mobile ads SDK: an ad service is not rebuilt. A load reaches no ad network and
// yields a blank placeholder banner; Show and Hide set whether it is on the screen.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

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

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        /// <summary>host: whether a banner is on the screen.</summary>
        public static bool Showing;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Showing = true;
        }

        public void Hide()
        {
            Showing = false;
        }
    }
}
