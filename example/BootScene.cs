using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Make = Build;

/// <summary>
/// Scene 0: the objects that live across scene loads (ads, daily reward, play timer, music) and the
/// `test` script; it then loads the menu.
/// </summary>
public static class BootScene
{
    public static void Build()
    {
        DMAD ads = Make.Obj("DMAD").AddComponent<DMAD>();
        // Google's published sample ad unit ids.
        ads.gPAppId = "ca-app-pub-3940256099942544~3347511713";
        ads.gPBannerID = "ca-app-pub-3940256099942544/6300978111";
        ads.gPInterstitialID = "ca-app-pub-3940256099942544/1033173712";
        ads.gPCrossPromoID = "ca-app-pub-3940256099942544/1033173712";
        ads.gPRewardedID = "ca-app-pub-3940256099942544/5224354917";
        ads.bannerPosition = AdPosition.Bottom;
        ads.gameAccount = GameAccount.NORBEVIO;
        ads.bundleIdentifier = "com.example.game";

        Make.Obj("HourReward", null, "HourReward").AddComponent<HourlyReward>().Dailyreward_Amount = 50;
        Make.Obj("CTimer", null, "CTimer").AddComponent<CountTimer>();
        GameObject music = Make.Obj("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestoryObject>();
        Make.Obj("test").AddComponent<test>();
        SceneManager.LoadScene(1);
    }
}
