/*
 * Runs one ad manager that lives across scenes and is built on Google Mobile Ads. When it becomes
 * the instance, it preloads two interstitial units and a rewarded video, and it can also load a
 * banner. Each show call either displays an ad that has already loaded or requests a new one.
 * Closing either interstitial reloads both of them, and closing the rewarded video reloads it. A
 * completed video hands the reward to whichever screen the GameManager flags select. Events go to
 * Firebase Analytics and carry the scene string saved by the last show call.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using Firebase.Analytics;

public class DMAD : MonoBehaviour
{
    /// <summary>
    /// Backing field, set by Awake or lazily by the Instance getter.
    /// </summary>
    static DMAD instance;

    /// <summary>
    /// Returns the live manager, searching the loaded scenes on first access if Awake has not yet
    /// run; a found object is kept across scene loads, and the result is null when no DMAD exists.
    /// </summary>
    public static DMAD Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DMAD>();
                if (instance && instance.gameObject)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }
    /// <summary>
    /// The RemoveAd check runs before the duplicate test, so even a copy about to be destroyed sets
    /// its own flag.
    /// </summary>
    void Awake()
    {
        // A saved RemoveAd of 1 stops banners and interstitials from showing, while rewarded video
        // keeps working.
        if (PlayerPrefs.GetInt("RemoveAd") == 1)
        {
            isHideAds = true;
        }
        // The first manager to wake becomes the instance, starts the SDK and survives scene loads.
        if (instance == null)
        {
            instance = this;
            initializeAds();
            DontDestroyOnLoad(this);
        }
        else if (this != instance)
        {
            Debug.Log("DMAD: != instance");
            // A second copy, such as one met when a scene holding a manager loads again, removes
            // its whole GameObject, so ads are not initialized twice.
            Destroy(gameObject);
        }
        else
        {
            // Reached when the Instance getter found this object before its Awake ran; the getter
            // does not start ads, so this branch does.
            instance = this;
            initializeAds();
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Setting isHideAds in the inspector has the same effect as the saved RemoveAd flag.
    /// </summary>
    [Header("Norbevio Mediation 5.1")]
    public bool isHideAds;
    /// <summary>
    /// isTestAds adds extra test devices to every request and, together with isLog, prints the unit
    /// IDs.
    /// </summary>
    public bool isTestAds;
    bool isLog;
    /// <summary>
    /// Used when the banner is built and applied again when the banner opens.
    /// </summary>
    public AdPosition bannerPosition;
    public GameAccount gameAccount;
    /// <summary>
    /// Holds the object found by the last noVideoAvailable call.
    /// </summary>
    GameObject NoVideo;
    bool isBannerShowed;


    /// <summary>
    /// An empty ID makes the matching Request method skip creating and loading that kind of ad.
    /// </summary>
    [Header("Google Play IDs")]
    public string gPAppId = string.Empty;
    public string gPBannerID = string.Empty;
    public string gPInterstitialID = string.Empty;
    /// <summary>
    /// A second interstitial unit, shown through ShowCrossPromotion.
    /// </summary>
    public string gPCrossPromoID = string.Empty;
    public string gPRewardedID = string.Empty;

    /// <summary>
    /// bundleIdentifier is the only input to the link that ShowRateUs builds.
    /// </summary>
    [Space(10)]
    public string bundleIdentifier = string.Empty;


    [Header("iOS Ad IDs")]
    public string iOSAppId = string.Empty;
    public string iOSBannerID = string.Empty;
    public string iOSInterstitialID = string.Empty;
    public string iOSCrossPromoID = string.Empty;
    public string iOSRewardedID = string.Empty;
    [Space(10)]
    public string iOSGameURL = string.Empty;

    /// <summary>
    /// When true, initializeAds requests a banner at once; otherwise the first ShowBanner call
    /// does.
    /// </summary>
    [Space(10)]
    public bool showBannerOnStart = true;
    /// <summary>
    /// Picks the AdSize in RequestBanner.
    /// </summary>
    public BannerType admobBannerType = BannerType.SMART_BANNER;

    /// <summary>
    /// Null whenever no banner exists; ShowBanner uses that to decide whether to request one.
    /// </summary>
    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// The cross-promo interstitial; it shares every handler with the main interstitial.
    /// </summary>
    private InterstitialAd interstitialDirect;
    /// <summary>
    /// The SDK's shared rewarded object, so its handlers are attached only once, in initializeAds.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Scene tag from the last show call, appended to shown and clicked events.
    /// </summary>
    string sceneNumber = string.Empty;

    /// <summary>
    /// Reports only whether the device has any network route, not whether an ad request will
    /// succeed.
    /// </summary>
    public bool isInternetAvailable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// The SDK is started and the rewarded handlers are attached before the first load is
    /// requested. All full-screen ads are then preloaded so that a later show call can display one
    /// without waiting.
    /// </summary>
    private void initializeAds()
    {
        // Asks the SDK to pause the app on iOS while a full-screen ad is up.
        MobileAds.SetiOSAppPauseOnBackground(true);
        // The Google Play app ID is passed on every platform.
        MobileAds.Initialize(gPAppId);
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;



        RequestInterstitial();
        RequestCrossPromo();
        RequestRewardBasedVideo();
        if (showBannerOnStart)
            RequestBanner();

    }
    public void LogScreen(string title)
    {
        if (!isHideAds)
        {
            
        }
    }
    /// <summary>
    /// Calls HideBanner first, so at most one banner view exists. With an empty ID or hidden ads,
    /// this leaves no banner at all.
    /// </summary>
    private void RequestBanner()
    {
        if (isTestAds && isLog)
        {
            Debug.Log("Banner ID: " + gPBannerID);
        }
        LogEvent("BannerReqested");
        HideBanner();
        if (gPBannerID != string.Empty && !isHideAds)
        {

            // Each BannerType maps to one AdSize; for example, LEADERBOARD with a bottom position
            // builds a leaderboard-size view at the bottom.
            switch (admobBannerType)
            {
                case BannerType.BANNER:
                    bannerView = new BannerView(gPBannerID, AdSize.Banner, bannerPosition);
                    break;
                case BannerType.IAB_BANNER:
                    bannerView = new BannerView(gPBannerID, AdSize.IABBanner, bannerPosition);
                    break;
                case BannerType.LEADERBOARD:
                    bannerView = new BannerView(gPBannerID, AdSize.Leaderboard, bannerPosition);
                    break;
                case BannerType.MEDIUM_RECTANGLE:
                    bannerView = new BannerView(gPBannerID, AdSize.MediumRectangle, bannerPosition);
                    break;


                case BannerType.SMART_BANNER:
                    bannerView = new BannerView(gPBannerID, AdSize.SmartBanner, bannerPosition);
                    break;


            }
            // Register for ad events.
            bannerView.OnAdLoaded += HandleAdLoaded;
            // These handlers only log, except HandleAdOpened, which sets bannerPosition again.
            bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
            bannerView.OnAdOpening += HandleAdOpened;
            bannerView.OnAdClosed += HandleAdClosed;
            bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
            // Load a banner ad.
            bannerView.LoadAd(createAdRequest());
        }
    }

    /// <summary>
    /// Each InterstitialAd object loads and shows only once, so the old one is destroyed and a
    /// fresh one is built. This runs at startup, after every close and after every show attempt
    /// that found nothing loaded.
    /// </summary>
    private void RequestInterstitial()
    {
        if (isTestAds && isLog)
        {
            Debug.Log("Interstitial ID: " + gPInterstitialID);
        }
        // Handlers are attached to each fresh object, so they do not pile up across reloads.
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }

        if (gPInterstitialID != string.Empty)
        {
            // Create an interstitial.
            interstitial = new InterstitialAd(gPInterstitialID);
            // Register for ad events.
            interstitial.OnAdLoaded += HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening += HandleInterstitialOpened;
            interstitial.OnAdClosed += HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
            // Load an interstitial ad.
            if (isLog)
            {
                Debug.Log("Request for Interstitial");

            }

            // The load is asynchronous; showAd checks IsLoaded later instead of waiting here.
            interstitial.LoadAd(createAdRequest());
        }
        else if (isLog)
        {

            Debug.Log("Provide Interstitial Id");

        }
    }
    /// <summary>
    /// Follows the same lifecycle as RequestInterstitial but for the cross-promo unit.
    /// </summary>
    private void RequestCrossPromo()
    {
        if (isTestAds && isLog)
        {
            Debug.Log("CrossPromo ID: " + gPCrossPromoID);
        }
        if (interstitialDirect != null)
        {
            interstitialDirect.Destroy();
            interstitialDirect = null;
        }
        if (gPCrossPromoID != string.Empty)
        {

            // Create an interstitial.
            interstitialDirect = new InterstitialAd(gPCrossPromoID);
            // Register for ad events.
            interstitialDirect.OnAdLoaded += HandleInterstitialLoaded;
            interstitialDirect.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            interstitialDirect.OnAdOpening += HandleInterstitialOpened;
            interstitialDirect.OnAdClosed += HandleInterstitialClosed;
            interstitialDirect.OnAdLeavingApplication += HandleInterstitialLeftApplication;

            // Load an interstitial ad.
            interstitialDirect.LoadAd(createAdRequest());
            if (isLog)
            {
                Debug.Log("Request for CrossPromo");

            }

        }
        else if (isLog)
        {
            Debug.Log("Provide Cross Promotion Id");

        }
    }
    /// <summary>
    /// Reuses the shared rewarded object, so there is nothing to destroy, and its handlers stay
    /// attached from initializeAds. The request event is logged even when no ID is set.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        LogEvent("RewardedAd_Requested");


        if (isTestAds && isLog)
        {
            Debug.Log("RewardBasedVideo ID: " + gPRewardedID);
        }
        if (gPRewardedID != string.Empty)
        {
            // Load the rewarded video ad.
            rewardBasedVideo.LoadAd(createAdRequest(), gPRewardedID);
        }
        else if (isLog)
        {
            Debug.Log("Provide Rewarded Video Id");

        }
    }

    /// <summary>
    /// Same as HideBanner.
    /// </summary>
    public void HideAllBanner()
    {
        HideBanner();
    }
    /// <summary>
    /// The banner is destroyed rather than hidden, so the next ShowBanner sends a fresh request.
    /// </summary>
    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }
    /// <summary>
    /// Does nothing while a banner view exists.
    /// </summary>
    public void ShowBanner()
    {
        if (bannerView == null)
        {
            RequestBanner();
        }

    }
    /// <summary>
    /// Starts the delayed attempt and logs the request. sceneNumber is stored after the coroutine
    /// reaches its one-second wait but before that wait ends, so the shown events carry this call's
    /// scene. For example, ShowInterstitial("3") logs AdRequested_Scene_3 now and, if an ad is
    /// loaded, AdShown_Scene_3 a second later.
    /// </summary>
    public void ShowInterstitial(string sceneNum)
    {
        int temp = 1;
        if (temp != 0)
        {
            StartCoroutine(showAd(temp));
            LogEvent("AdRequested_Scene_" + sceneNum);
            LogEvent("AdRequested");
            sceneNumber = sceneNum;
        }
    }

    /// <summary>
    /// Works like ShowInterstitial, but for the cross-promo unit (adType 2).
    /// </summary>
    public void ShowCrossPromotion(string sceneNum)
    {
        StartCoroutine(showAd(2));
        LogEvent("AdRequested_Scene_" + sceneNum);
        LogEvent("AdRequested");
        sceneNumber = sceneNum;
    }
    /// <summary>
    /// If nothing is loaded, it shows the scene's NoVideo message, clears both reward flags and
    /// starts a new load, so a later tap can succeed. The reward itself arrives later through
    /// HandleRewardBasedVideoRewarded.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            LogEvent("RewardedAdShown");
        }
        else
        {
            noVideoAvailable();
            RequestRewardBasedVideo();
        }
    }
    /// <summary>
    /// Lets the UI check before it calls ShowRewardBasedVideo.
    /// </summary>
    public bool isRewardedVideoReady()
    {
        return rewardBasedVideo.IsLoaded();
    }

    /// <summary>
    /// adType 1 means the main interstitial and 2 the cross-promo one; any other value does
    /// nothing. With ads hidden, it returns without waiting or requesting. Otherwise, after one
    /// second it shows a loaded ad or requests a new one, and in that case this call shows nothing.
    /// </summary>
    IEnumerator showAd(int adType)
    {

        {
            if (adType == 2)
            {
                if (!isHideAds)
                {
                    // The wait comes before the IsLoaded check, so a load that finishes within
                    // that second can still be shown.
                    yield return new WaitForSeconds(1);

                    if (interstitialDirect != null && interstitialDirect.IsLoaded())
                    {
                        if (isLog)
                            print("interstitialDirect.IsLoaded");
                        interstitialDirect.Show();
                        LogEvent("AdShown_Scene_" + sceneNumber);
                        LogEvent("AdShown");


                    }
                    else
                        RequestCrossPromo();
                }
            }
            else if (adType == 1)
            {
                if (!isHideAds)
                {

                    yield return new WaitForSeconds(1);
                    if (interstitial != null && interstitial.IsLoaded())
                    {
                        interstitial.Show();
                        LogEvent("AdShown_Scene_" + sceneNumber);
                        LogEvent("AdShown");
                    }
                    else
                    {
                        RequestInterstitial();
                    }

                }
            }
        }
    }

    /// <summary>
    /// Every analytics event passes through here as a Firebase event with no parameters.
    /// </summary>
    public void LogEvent(string eventString)
    {
        FirebaseAnalytics.LogEvent(eventString);
    }


    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("BannerLoaded");
        if (isLog)
        {
            print("HandleAdLoaded event received.");
        }
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
   
        if (isLog)
        {
            print("HandleFailedToReceiveAd event received with message: " + args.Message);
        }
    }

    /// <summary>
    /// Moves the banner back to bannerPosition when it opens.
    /// </summary>
    public void HandleAdOpened(object sender, EventArgs args)
    {
        bannerView.SetPosition(bannerPosition);
        if (isLog)
        {
            print("HandleAdOpened event received");
        }
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        bannerView.SetPosition(1600, 1600);
        if (isLog)
        {
            print("HandleAdClosing event received");
        }
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleAdClosed event received");
        }
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleAdLeftApplication event received");
        }
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
       
        if (isLog)
        {
            print("HandleInterstitialLoaded event received.");
        }
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
     
        if (isLog)
        {
            print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        }
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleInterstitialOpened event received");
        }

    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleInterstitialClosing event received");
        }

    }

    /// <summary>
    /// Reloads both interstitials whichever one closed, so either unit has a fresh ad requested for
    /// its next show.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {

        if (isLog)
        {
            print("HandleInterstitialClosed event received");
        }
        RequestInterstitial();
        RequestCrossPromo();
    }

    /// <summary>
    /// Counts clicks on either interstitial, tagged with the last scene string.
    /// </summary>
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleInterstitialLeftApplication event received");
        }

        LogEvent("AdClicked_Scene_" + sceneNumber);
        LogEvent("AdClicked");

    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleRewardBasedVideoLoaded event received.");
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (isLog)
        {
            print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        }
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleRewardBasedVideoOpened event received");
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleRewardBasedVideoStarted event received");
        }
    }

    /// <summary>
    /// Rewarded ads are single-use, so a new one is requested on every close, whether or not the
    /// reward was earned.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleRewardBasedVideoClosed event received");
        }
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Raised only when the video has played to its end. Amount and type from the ad are only
    /// logged; what the player gets is decided in giveRewardToUser.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        if (isLog)
        {
            print("Ad HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " Test Coins" + type);
        }
        // Invoke finds the method by name, so renaming giveRewardToUser breaks this without a
        // compile error. The reward follows the completed video by 0.3 s.
        Invoke("giveRewardToUser", 0.3f);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        if (isLog)
        {
            print("HandleRewardBasedVideoLeftApplication event received");
        }

        // Logged for every rewarded click, with no scene tag.
        LogEvent("RewardedAdClicked");
    }
    #endregion

    /// <summary>
    /// Both branches register the simulator as a test device, and isTestAds adds three more device
    /// IDs; nothing else is set on the request.
    /// </summary>
    AdRequest createAdRequest()
    {
        if (isTestAds)
        {
            return new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").AddTestDevice("TEST_DEVICE_ID_3").Build();
        }

        return new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
    }
    /// <summary>
    /// Reads the remote setting ShowRateUsAfterTimes and returns 4 when it is absent.
    /// </summary>
    public int getRateUsFrequency()
    {
        return RemoteSettings.GetInt("ShowRateUsAfterTimes", 4);
    }

    /// <summary>
    /// Returns a Play Store search link chosen by gameAccount, or an empty string for any other
    /// account. It only builds the link and logs the press; it does not open anything.
    /// </summary>
    public string ShowMoreFun()
    {
        string url = string.Empty;
        if (gameAccount == GameAccount.OXO)
        {
            url = "market://search?q=oxoapps&c=apps";
        }
        else if (gameAccount == GameAccount.NORBEVIO)
        {
            url = "market://search?q=NorbeVio&c=apps";
        }
        else if (gameAccount == GameAccount.OXO3D)
        {
            url = "market://search?q=SYNELIO+3D+Studio+-+Free+Action+and+Simulator+Games&c=apps";
        }
        else if (gameAccount == GameAccount.HAPPYBG)
        {
            url = "market://search?q=Example+Kids+Studio&c=apps";
        }
        LogEvent("MoreFunBtnPressed");
        return url;
    }
    /// <summary>
    /// Adds bundleIdentifier to the store details prefix and logs the press; an empty identifier
    /// yields the bare prefix.
    /// </summary>
    public string ShowRateUs()
    {
        string url = "market://details?id=" + bundleIdentifier;
        LogEvent("RateUsBtnPressed");
        return url;
    }

    /// <summary>
    /// Routes the reward using two GameManager flags. With neither flag set it goes to VidRew; with
    /// isFromGamePlay alone it goes to StartGame on Canvas; with isGemsRew alone it goes to
    /// MainMenu plus 50 saved gems. When both are set, no branch runs. Each branch needs its named
    /// object present in the current scene.
    /// </summary>
    void giveRewardToUser()
    {
        if (!GameManager.Instance.isFromGamePlay && !GameManager.Instance.isGemsRew)
        {
            GameObject.Find("VidRew").GetComponent<WatchVidReward>().GiveReward();
        }
        else if (GameManager.Instance.isFromGamePlay && !GameManager.Instance.isGemsRew)
        {
            GameObject.Find("Canvas").GetComponent<StartGame>().GiveReward();
        }
        else if (!GameManager.Instance.isFromGamePlay && GameManager.Instance.isGemsRew)
        {
            GameObject.Find("Canvas").GetComponent<MainMenu>().GiveGems();
            // For example, 120 saved gems become 170, and the first child Text of Gems then shows
            // 170.
            PlayerPrefs.SetInt("Gems", 50 + PlayerPrefs.GetInt("Gems"));
            GameObject.Find("Gems").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        }
        // Only isFromGamePlay is cleared here; isGemsRew keeps its value.
        GameManager.Instance.isFromGamePlay = false;

    }
    /// <summary>
    /// Needs an object tagged NoVideo in the scene. It turns on that object's first child as the
    /// message and clears both reward flags, so a later reward does not go to an old target.
    /// </summary>
    void noVideoAvailable()
    {

        NoVideo = GameObject.FindGameObjectWithTag("NoVideo").transform.gameObject;
        NoVideo.transform.GetChild(0).gameObject.SetActive(true);
        GameManager.Instance.isGemsRew = false;
        GameManager.Instance.isFromGamePlay = false;
    }
}
