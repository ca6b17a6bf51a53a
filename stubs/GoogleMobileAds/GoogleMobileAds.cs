// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ads load while the host is online, show at once, and the host's taps reach them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        static string appId;
        static bool pauseOnBackground;

        public static void Initialize(string appId)
        {
            MobileAds.appId = appId;
        }

        public static void SetiOSAppPauseOnBackground(bool pause)
        {
            pauseOnBackground = pause;
        }

        /// <summary>
        /// Host only: the user taps the ad of this kind that is on screen: a loaded banner, or the
        /// last interstitial or video shown ("banner", "interstitial" or "video"). Returns false
        /// when there is none.
        /// </summary>
        public static bool UserClick(string kind)
        {
            AdBase ad = AdBase.Last(kind);
            if (ad == null)
            {
                return false;
            }
            ad.Click();
            return true;
        }
    }

    public class AdRequest
    {
        public List<string> TestDevices { get; private set; }

        public class Builder
        {
            readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest { TestDevices = new List<string>(testDevices) };
            }
        }
    }

    /// <summary>
    /// Width and height in density-independent pixels; the smart banner's 0 x 0 means the width
    /// of the screen and a height fitting it.
    /// </summary>
    public class AdSize
    {
        public int Width { get; private set; }
        public int Height { get; private set; }

        AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static AdSize Banner { get { return new AdSize(320, 50); } }
        public static AdSize MediumRectangle { get { return new AdSize(300, 250); } }
        public static AdSize IABBanner { get { return new AdSize(468, 60); } }
        public static AdSize Leaderboard { get { return new AdSize(728, 90); } }
        public static AdSize SmartBanner { get { return new AdSize(0, 0); } }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// What the three ad formats share: loading, being shown once, the user's tap, and the ads
    /// that the host's taps go to. A destroyed ad raises nothing, but for a tap on it as shown.
    /// </summary>
    public abstract class AdBase
    {
        static List<AdBase> live;
        static Dictionary<string, AdBase> shown;
        readonly string kind;
        protected string adUnitId;
        protected bool loaded;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        internal AdBase(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
            if (live == null)
            {
                live = new List<AdBase>();
            }
            live.Add(this);
        }

        internal static AdBase Last(string kind)
        {
            AdBase ad = null;
            if (kind == "banner")
            {
                ad = live == null ? null : live.FindLast(b => b.kind == kind && b.loaded);
            }
            else if (shown != null)
            {
                shown.TryGetValue(kind, out ad);
            }
            return ad;
        }

        protected void Raise(EventHandler<EventArgs> handler)
        {
            if (!destroyed && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected void Load()
        {
            if (destroyed)
            {
                return;
            }
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            if (loaded)
            {
                Raise(OnAdLoaded);
            }
            else if (OnAdFailedToLoad != null)
            {
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
            }
        }

        /// <summary>
        /// The ad is used up before OnAdClosed, so a handler that loads again gets a fresh ad.
        /// </summary>
        protected void ShowLoaded()
        {
            if (destroyed || !loaded)
            {
                return;
            }
            loaded = false;
            if (shown == null)
            {
                shown = new Dictionary<string, AdBase>();
            }
            shown[kind] = this;
            EngineHost.Print("ad shown: " + kind + " " + adUnitId);
            Raise(OnAdOpening);
            Play();
            Raise(OnAdClosed);
        }

        protected virtual void Play()
        {
        }

        internal void Click()
        {
            if (kind == "banner")
            {
                Raise(OnAdOpening);
            }
            // The tap came while the ad was on screen, before its close disposed of it.
            if (OnAdLeavingApplication != null)
            {
                OnAdLeavingApplication(this, EventArgs.Empty);
            }
        }

        protected void Discard()
        {
            destroyed = true;
            loaded = false;
            if (live != null)
            {
                live.Remove(this);
            }
        }
    }

    public class BannerView : AdBase
    {
        AdSize adSize;
        AdPosition position;
        int x, y;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void SetPosition(AdPosition adPosition)
        {
            position = adPosition;
        }

        public void SetPosition(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public void Destroy()
        {
            Discard();
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            ShowLoaded();
        }

        public void Destroy()
        {
            Discard();
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        static RewardBasedVideoAd instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base("video", string.Empty)
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            ShowLoaded();
        }

        /// <summary>Host only: the user closes the next video before its end.</summary>
        public static bool CloseNextEarly;

        /// <summary>
        /// Unless the user closes it early, the video plays to its end, so the user earns the ad
        /// unit's reward.
        /// </summary>
        protected override void Play()
        {
            Raise(OnAdStarted);
            if (CloseNextEarly)
            {
                CloseNextEarly = false;
            }
            else if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward { Type = "Reward", Amount = 1 });
            }
        }
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient
    {
        static UnityAdsClient instance;

        public static UnityAdsClient Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UnityAdsClient();
                }
                return instance;
            }
        }

        /// <summary>
        /// The GDPR consent last passed on to Unity Ads mediation.
        /// </summary>
        public bool GDPRConsent { get; private set; }

        public void SetGDPRConsentMetaData(bool consent)
        {
            GDPRConsent = consent;
        }
    }
}
