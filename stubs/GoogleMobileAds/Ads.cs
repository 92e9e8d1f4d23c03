// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no ads are fetched or drawn;
// each call is written to the log, e.g. "[ads] banner show". An interstitial counts as loaded
// once LoadAd was called; Show uses it up, and the child closes it at once: OnAdClosed is raised
// before Show returns.
using System;
using UnityEngine;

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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        readonly int width;
        readonly int height;

        AdSize(int WIDTH, int HEIGHT)
        {
            width = WIDTH;
            height = HEIGHT;
        }

        public override string ToString()
        {
            return width + "x" + height;
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        public BannerView(string AD_UNIT_ID, AdSize SIZE, AdPosition POSITION)
        {
            Debug.Log("[ads] banner " + AD_UNIT_ID + " " + SIZE + " " + POSITION);
        }

        public void LoadAd(AdRequest REQUEST)
        {
            Debug.Log("[ads] banner load");
        }

        public void Show()
        {
            Debug.Log("[ads] banner show");
        }

        public void Hide()
        {
            Debug.Log("[ads] banner hide");
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string AD_UNIT_ID)
        {
            Debug.Log("[ads] interstitial " + AD_UNIT_ID);
        }

        public void LoadAd(AdRequest REQUEST)
        {
            loaded = true;
            Debug.Log("[ads] interstitial load");
        }

        public bool IsLoaded()
        {
            Debug.Log("[ads] interstitial IsLoaded -> " + (loaded ? "true" : "false"));
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("[ads] interstitial show: not loaded");
                return;
            }
            loaded = false;
            Debug.Log("[ads] interstitial show");
            Debug.Log("[ads] interstitial closed");
            EventHandler<EventArgs> h = OnAdClosed;
            if (h != null) { h(this, EventArgs.Empty); }
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("[ads] interstitial destroy");
        }
    }
}
