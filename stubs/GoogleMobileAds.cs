// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banners and interstitials that load at once; an interstitial shows and closes at once, once per load.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdClosed { add { } remove { } } // a banner is never closed here
        public bool visible;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request) { Show(); } // a loaded banner shows itself
        public void Show() { if (!visible) Debug.Log("Ads: banner shown"); visible = true; }
        public void Hide() { if (visible) Debug.Log("Ads: banner hidden"); visible = false; }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false; // an interstitial shows once
            Debug.Log("Ads: interstitial shown and closed");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
