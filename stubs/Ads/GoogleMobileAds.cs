// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad network here: a banner keeps
// shown or hidden, an interstitial is loaded after LoadAd and Show raises OnAdOpening then OnAdClosed.
// It logs what it was asked.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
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
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public bool Shown { get; private set; }

        /// <summary>
        /// The ad unit id, size and position are ignored here, while the real SDK creates the
        /// banner from them at that position.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Shown = true;
        }

        public void Show()
        {
            if (!Shown) Debug.Log("[AdMob] banner shown");
            Shown = true;
        }

        public void Hide()
        {
            if (Shown) Debug.Log("[AdMob] banner hidden");
            Shown = false;
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<EventArgs> OnAdOpening;
        private bool loaded;

        /// <summary>
        /// The ad unit id is ignored, unlike the real SDK, which loads ads for that unit.
        /// </summary>
        public InterstitialAd(string adUnitId)
        {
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
            if (!loaded) return;
            loaded = false;
            Debug.Log("[AdMob] interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
