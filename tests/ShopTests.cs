using System;
using System.Linq;
using System.Threading.Tasks;
using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Mediation;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's shop side: videos, video tiles, the store, packs, ads, stored lists, JSON, effects.</summary>
public class ShopTests : GameTest
{
    /// <summary>Runs the commands while the store approves payments, as only a test may ask.</summary>
    static string Paid(params string[] commands)
    {
        UnityPurchasing.ApproveForTest = true;
        try
        {
            return Do(commands);
        }
        finally
        {
            UnityPurchasing.ApproveForTest = false;
        }
    }

    /// <summary>Starts a solo round with one second left on its clock; returns what that second printed.</summary>
    static string EndRound()
    {
        Do("click Canvas TimeAttack");
        UnityEngine.Object.FindObjectOfType<Timer>().Seconds = 1;
        return Do("wait 1");
    }

    /// <summary>A store item or video tile shown as unlocked: image on, child 0 (locked) off, child 1 on.</summary>
    static bool IsOpen(GameObject item)
    {
        return item.GetComponent<Image>().enabled && !item.transform.GetChild(0).gameObject.activeSelf
            && item.transform.GetChild(1).gameObject.activeSelf;
    }

    static GameObject Tile(int i)
    {
        return Obj("VidRew").transform.GetChild(i).gameObject;
    }

    static void Set(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    // Offline shows NoInterNet; a video pays 50 gems 0.3 s after it plays to its end; no video shows NoVideo.
    [Fact]
    public void VideoForGems()
    {
        Assert.DoesNotContain("ad shown", Do("offline", "click Canvas RewardVid"));
        Assert.True(Obj("NoInterNet").activeSelf);
        Assert.Contains("ad shown: video", Do("online", "click Canvas HideNoInter", "click Canvas RewardVid"));
        Assert.Equal(200, Pref("Gems"));
        Do("wait 0.3");
        Assert.Equal(250, Pref("Gems"));
        Assert.Equal("250", TextOf(Obj("GemsText")));
        // A video closed before its end pays nothing.
        RewardBasedVideoAd.CloseNextEarly = true;
        Assert.Contains("ad shown: video", Do("click Canvas RewardVid", "wait 0.3"));
        Assert.Equal(250, Pref("Gems"));
        // A video that closes offline can't reload, so the next request finds none.
        Do("offline", "click DMAD ShowRewardBasedVideo", "wait 0.3", "online");
        Assert.DoesNotContain("ad shown", Do("click Canvas RewardVid", "wait 0.3"));
        Assert.True(Obj("NoVideo").activeSelf);
        Assert.Equal(300, Pref("Gems"));
    }

    // A two-view tile counts down "N Left", then unlocks, counts one more opened item and adds its galaxy.
    [Fact]
    public void VideoUnlockTile()
    {
        Do("click Canvas Store", "click VidRew onBtnClick 2");
        Assert.Equal("2 Left", TextOf(Obj("Views")));
        Do("click VidRew onVidClick", "wait 0.3", "click VidRew onBtnClick 2");
        Assert.Equal("1 Left", TextOf(Obj("Views")));
        Assert.False(IsOpen(Tile(2)));
        Do("click VidRew onVidClick", "wait 0.3");
        Assert.True(IsOpen(Tile(2)));
        Assert.Equal("1", TextOf(Obj("Count")));
        Assert.Equal("ITEM UNLOCKED", TextOf(Obj("BarText")));
        Assert.Equal((1, 2), (Pref("GlaxiIndex"), Pref("GlaxiOpened0")));
    }

    // Stored galaxies and skins show open with their count; the chosen ones are used by the next round.
    [Fact]
    public void StoreShowsAndChoosesItems()
    {
        Set("GlaxiIndex", 1);
        Set("GlaxiOpened0", 3);
        Set("SkinIndex", 1);
        Set("SkinOpened0", 5);
        Restart();
        Do("click Canvas Store");
        Assert.True(IsOpen(Obj("Galaxy3")) && IsOpen(Obj("Skin5")));
        Assert.False(IsOpen(Obj("Galaxy2")) || IsOpen(Obj("Skin0")));
        Assert.Equal("2", TextOf(Obj("Count")));
        Do("click IAP onBtnClick Galaxy3", "click IAP onBtnClick Skin5", "click IAP onBtnClick Galaxy2");
        Assert.Equal(new Vector3(2, 2, 2), Obj("Preview").transform.localScale);
        Do("click Canvas TimeAttack");
        Assert.Equal("skin5", Obj("Player").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("galaxy3", Obj("Glaxy").transform.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.True(Obj("Effect3").activeSelf);
    }

    // Gem achievements pay when due (300 once, 400 resets Enemyeat, 1500 once); Glaxy and Skin choose the item.
    [Fact]
    public void AchievementRewards()
    {
        Do("click Canvas ShowAchievement", "click Achieve onBtnClick 300", "click Achieve onBtnClick 400");
        Assert.Equal(200, Pref("Gems"));
        Set("ConWins", 4);
        Set("Enemyeat", 49);
        Set("GlaxiIndex", 15);
        Do("click Achieve onBtnClick 300", "click Achieve onBtnClick 300", "click Achieve onBtnClick 400");
        Assert.Equal((500 + 400, 0), (Pref("Gems"), Pref("Enemyeat")));
        Do("click Achieve onBtnClick 400", "click Achieve onBtnClick 1500", "click Achieve onBtnClick 1500");
        Assert.Equal(2400, Pref("Gems"));
        Assert.Equal("2400", TextOf(Obj("GemsText")));
        Do("click Achieve onBtnClick Glaxy", "click Achieve onBtnClick Skin");
        Assert.Equal((7, 26), (GameManager.Instance.GlaxyId, GameManager.Instance.SkinId));
    }

    // The store declines by default: OnPurchaseFailed, nothing granted, the banner stays; no click grants a purchase.
    [Fact]
    public void UnpaidPackGrantsNothing()
    {
        string said = Do("click Canvas Store", "click IAP CallBuy_Pack5 Buttn/4");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'space_io_pack5', PurchaseFailureReason: PaymentDeclined", said);
        string[] grants = { "IAP RemoveAd", "IAP OpenGlaxy 9", "IAP GiveReward", "Packs OpenSkin 24", "Packs RemoveAd", "Canvas RemoveAds" };
        Assert.All(grants, g => Assert.EndsWith("is granted by a completed purchase only", Do("click " + g)));
        Assert.Equal((200, 0, 0, 0, 0), (Pref("Gems"), Pref("RemoveAd"), Pref("GlaxIAP5"), Pref("GlaxiIndex"), Pref("SkinIndex")));
        Assert.Equal("", Do("adclick banner"));
    }

    // Approved, each pack grants its items, gems and ad removal on the screen that sold it; no restore on Android.
    [Fact]
    public void ApprovedPacksGrant()
    {
        Do("click Canvas FpackCloseclose", "click Canvas Store");
        Paid("click Packs CallBuy_Pack1", "click Packs CallBuy_Pack2", "click Packs CallBuy_Pack3", "click Packs CallBuy_Pack4");
        Assert.False(GameManager.Instance.isIAP2);
        Assert.True(GameObject.Find("AchievementBar") == null, "IAPModel2 grants without the bar");
        Assert.Equal((6, 5, 2700, "11"), (Pref("GlaxiIndex"), Pref("SkinIndex"), Pref("Gems"), TextOf(Obj("Count"))));
        // After a round the store still answers the first menu's IAPManager.
        Do("click Canvas TimeAttack", "click Canvas onHomeClick", "click Canvas Store");
        Paid("click IAP CallBuy_Pack5 Buttn/4", "click IAP CallBuy_Pack6 Buttn/5");
        Assert.Equal("ITEMS UNLOCKED", TextOf(Obj("BarText")));
        Assert.Equal((8, 7, 9200, "15"), (Pref("GlaxiIndex"), Pref("SkinIndex"), Pref("Gems"), TextOf(Obj("Count"))));
        Assert.Equal("9200", TextOf(Obj("GemsText")));
        Assert.All(Enumerable.Range(8, 8).Select(i => Obj("Galaxy" + i)).Concat(Enumerable.Range(19, 7).Select(i => Obj("Skin" + i))),
            item => Assert.True(IsOpen(item), item.name));
        Assert.Equal(1, Pref("RemoveAd"));
        Assert.Equal("no banner ad to click", Do("adclick banner"));
        Assert.Contains("Not supported on this platform. Current = Android", Do("click IAP callRestorePurchases"));
    }

    // Banner at start, consent handed on, taps logged, video reload, interstitial 1 s after a round, RemoveAds.
    [Fact]
    public void AdsAndAnalytics()
    {
        Assert.Contains("BannerLoaded", EngineHost.Output);
        Assert.Contains("analytics: Scene_1", EngineHost.Output);
        UnityAdsClientFactory.UnityAdsInstance().SetGDPRConsentMetaData(true);
        Assert.True(UnityAdsClient.Instance.GDPRConsent);
        string video = Do("click Canvas RewardVid", "adclick video");
        Assert.Matches("ad shown: video[^$]*analytics: RewardedAd_Requested[^$]*analytics: RewardedAdClicked", video);
        string ended = EndRound();
        Assert.Contains("analytics: AdRequested_Scene_2", ended);
        Assert.DoesNotContain("ad shown", ended);
        Assert.Equal("no interstitial ad to click", Do("adclick interstitial"));
        Assert.Contains("ad shown: interstitial", Do("wait 1.1"));
        Assert.Contains("analytics: AdClicked_Scene_2", Do("adclick interstitial"));
        // A completed remove-ads purchase stores RemoveAd; the next start shows no ads.
        PlayerPrefs.SetInt("RemoveAd", 1);
        Restart();
        Assert.DoesNotContain("BannerLoaded", EngineHost.Output);
        Assert.Equal("no banner ad to click", Do("adclick banner"));
        Assert.DoesNotContain("ad shown", EndRound() + Do("wait 1.1"));
    }

    // String, int and float lists read back; a shorter list leaves no stale entry; boot printed the test names.
    [Fact]
    public void StoredLists()
    {
        Assert.Contains("hello\njohn\nsmith", string.Join("\n", EngineHost.Output));
        CollectionPrefs.setStrings("L", new[] { "a", "b", "c" });
        CollectionPrefs.setStrings("L", new[] { "x" });
        Assert.Equal(new[] { "x" }, CollectionPrefs.getStrings("L"));
        Assert.Equal("", PlayerPrefs.GetString("L[1]", ""));
        CollectionPrefs.setInt("N", new[] { 3, 4 });
        CollectionPrefs.setFloat("F", new[] { 1.5f, -2f });
        Restart();
        Assert.Equal(new[] { 3, 4 }, CollectionPrefs.getInt("N"));
        Assert.Equal(new[] { 1.5f, -2f }, CollectionPrefs.getFloat("F"));
    }

    // JSON text parses and prints back; malformed text throws.
    [Fact]
    public void JsonParse()
    {
        Assert.Equal("{\"name\":\"Ada\",\"gems\":[50,200]}", JSON.Parse("{ \"name\": \"Ada\", \"gems\": [50, 200] }").ToString());
        Assert.ThrowsAny<Exception>(() => JSON.Parse("{\"name\": "));
    }

    // One Music after loads; intro shrinks and hides; spinner turns and stops; parallax; trophy pop; two sparks per 2 s.
    [Fact]
    public void Effects()
    {
        Do("click Canvas TimeAttack", "click Canvas onHomeClick");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DontDestoryObject>());
        Assert.NotNull(Obj("Music").GetComponent<AudioSource>());
        GameObject intro = Obj("Intro"), trophy = Obj("Trophy"), sparks = Obj("Particles");
        Transform logo = Obj("Logo").transform, spin = Obj("Spinner").transform;
        Func<string> lit = () => string.Join(",", Enumerable.Range(0, 4).Where(i => sparks.transform.GetChild(i).gameObject.activeSelf));
        Do("wait 0.4");
        Assert.InRange(logo.localScale.x, 0.55f, 0.9f);
        Assert.True(intro.activeSelf && trophy.GetComponent<Animator>().enabled);
        Assert.NotEqual(0f, spin.localRotation.eulerAngles.z);
        string first = lit();
        Assert.Equal(3, first.Length);
        Obj("Main Camera").transform.position = new Vector3(1, 0, -10);
        Do("wait 0.7");
        Assert.False(intro.activeSelf);
        Assert.Equal(0.5f, logo.localScale.x, 2);
        Assert.False(trophy.GetComponent<Animator>().enabled);
        Assert.True(trophy.transform.position.y > 0);
        float x0 = Obj("Layer0").transform.position.x, x1 = Obj("Layer1").transform.position.x;
        Assert.True(x0 < 0 && x1 < x0, x0 + " " + x1);
        Do("click Spinner StopRotation", "wait 0.3");
        Assert.Equal(0f, spin.localRotation.eulerAngles.z);
        Do("click ClickSound btnClick");
        Assert.True(Obj("ClickSound").GetComponent<AudioSource>().enabled);
        // Every 2 s a new pair of sparks: two lit, not the pair before.
        for (int period = 0; period < 8; period++)
        {
            Do("wait 2");
            Assert.NotEqual(first, lit());
            Assert.True(lit().Length == 3, "period " + period + " lit " + lit());
            first = lit();
        }
        // Of only two sparks, both light, again and again.
        GameObject two = Build.Obj("Two");
        Build.Obj("A", two, active: false);
        Build.Obj("B", two, active: false);
        Assert.True(Task.Run(() => { two.AddComponent<ParticleScript>(); Do("wait 2.1"); }).Wait(5000), "the sparks hang");
        Assert.True(two.transform.GetChild(0).gameObject.activeSelf && two.transform.GetChild(1).gameObject.activeSelf);
    }

    // Rule: a pack already granted adds nothing when bought again, on either screen or after a restart.
    [Fact]
    public void PackGrantedOnlyOnce()
    {
        Paid("click Canvas FpackCloseclose", "click Canvas Store", "click Packs CallBuy_Pack3", "click Packs CallBuy_Pack3", "click IAP CallBuy_Pack3 Buttn/2");
        Assert.Equal((700, 2, "2"), (Pref("Gems"), Pref("GlaxiIndex"), TextOf(Obj("Count"))));
        Restart();
        Paid("click Canvas Store", "click Packs CallBuy_Pack3", "click IAP CallBuy_SinglePack3");
        Assert.Equal((700, 2, "2"), (Pref("Gems"), Pref("GlaxiIndex"), TextOf(Obj("Count"))));
    }

    // Rule: declined purchases of every product on both screens grant nothing and don't reroute the next sale.
    [Fact]
    public void DeclinedPurchasesLeaveNoTrace()
    {
        Do("click Canvas Store", "click IAP CallBuy_RemoveAds", "click Packs CallBuy_RemoveAds");
        for (int i = 1; i <= 6; i++)
        {
            Do("click IAP CallBuy_Pack" + i + " Buttn/" + (i - 1), "click IAP CallBuy_SinglePack" + i, "click Packs CallBuy_Pack" + i);
        }
        Assert.Equal((200, 0, 0, 0, "0"), (Pref("Gems"), Pref("GlaxiIndex"), Pref("SkinIndex"), Pref("RemoveAd"), TextOf(Obj("Count"))));
        Assert.Equal("", Do("adclick banner"));
        // Ad removal bought next on the IAP screen must be granted there, so it stops this session's interstitials.
        Paid("click IAP CallBuy_Pack5 Buttn/4");
        string bar = GameObject.Find("BarText")?.GetComponent<Text>().text;
        EndRound();
        Assert.DoesNotContain("ad shown: interstitial", Do("wait 1.1"));
        Assert.Equal("ITEMS UNLOCKED", bar);
    }

    // Rule: a three-view tile counts each view, unlocks at its total, and adds its skin once, even with later views or a restart.
    [Fact]
    public void VideoTileCountsViewsAndAddsOnce()
    {
        Do("click Canvas Store");
        for (int left = 3; left > 0; left--)
        {
            Assert.False(IsOpen(Tile(5)));
            Do("click VidRew onBtnClick 5");
            Assert.Equal(left + " Left", TextOf(Obj("Views")));
            Do("click VidRew onVidClick", "wait 0.3");
        }
        Assert.True(IsOpen(Tile(5)));
        Do("click VidRew onVidClick", "wait 0.3", "click VidRew onVidClick", "wait 0.3");
        Assert.Equal((1, 3, 5), (Pref("SkinIndex"), Pref("SkinOpened0"), Pref("vid5")));
        Restart();
        Do("click Canvas Store", "click VidRew onBtnClick 5");
        Assert.True(IsOpen(Tile(5)));
        Assert.Equal((1, 3), (Pref("SkinIndex"), GameManager.Instance.SkinId));
    }
}
