// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). No ad network is reached: a load
// with an empty ad unit id fails, any other loads at once; showing a loaded ad raises its events in
// order and uses it up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Only writes a log line; the plug-in's Initialize starts the Mobile Ads SDK.
        /// </summary>
        public static void Initialize(string appId) => Debug.Log("Ads initialised for app " + appId);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs { }

    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string adUnitId;
        bool loaded;

        protected void Load(string unit)
        {
            adUnitId = unit;
            loaded = !string.IsNullOrEmpty(unit);
            Debug.Log(GetType().Name + (loaded ? " loaded: " + unit : " failed to load: no ad unit id"));
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id given, so no ad can load" });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log(GetType().Name + " shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Played();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Played() { }

        public void Destroy()
        {
            loaded = false;
            Debug.Log(GetType().Name + " destroyed");
        }
    }

    public class BannerView : Ad
    {
        /// <summary>
        /// The size and position are ignored here, while the plug-in's BannerView uses them to size
        /// the banner and place it on screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        protected override void Played()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
