// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), not the SDK: no ad network is
// reached. A load completes on the next frame; a shown interstitial prints its ad unit and is
// closed on the frame after, as by a user who closes it at once. A destroyed ad drops its handlers.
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

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // never raised here: nobody leaves the application for an ad
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            PlayerLoop.NextFrame(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("[ad] interstitial " + adUnitId);
            loaded = false;
            PlayerLoop.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = null;
            OnAdClosed = null;
            OnAdLeavingApplication = null;
        }
    }
}
