using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu, driven through the host's commands.</summary>
public class MenuTests : GameTest
{
    static MainMenu Menu => UnityEngine.Object.FindObjectOfType<MainMenu>();

    static StartGame Round => UnityEngine.Object.FindObjectOfType<StartGame>();

    static string Amount => TextOf(Obj("AmountText"));

    static string Countdown => TextOf(Obj("RewTimer_Text"));

    static bool Muted => Obj("Music").GetComponent<AudioSource>().mute;

    /// <summary>The stored gems and the gem label both show n.</summary>
    static void AssertGems(int n)
    {
        Assert.Equal(n, Pref("Gems"));
        Assert.Equal(n.ToString(), TextOf(Obj("GemsText")));
    }

    /// <summary>Closes the first-launch panel, so later starts keep the stored gems and name.</summary>
    static void CloseFirstLaunch()
    {
        Do("click Canvas FpackCloseclose", "wait 2");
    }

    /// <summary>Plays a round and goes home: one more menu visit.</summary>
    static void Visit()
    {
        Do("click Canvas TimeAttack", "wait 2", "click Canvas onHomeClick");
    }

    /// <summary>Stores the ints, then starts again.</summary>
    void RestartWith(params (string key, int value)[] prefs)
    {
        foreach ((string key, int value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Restart();
    }

    /// <summary>Quits, moves the stored quit time back by hours, and starts again.</summary>
    void RestartAway(double hours)
    {
        Host.Quit();
        string[] lines = File.ReadAllLines(PrefsFile).Select(l => l.StartsWith("string GameOff = ")
            ? "string GameOff = " + (long.Parse(l.Substring(17)) - TimeSpan.FromHours(hours).Ticks) : l).ToArray();
        File.WriteAllLines(PrefsFile, lines);
        Host.Start(PrefsFile);
    }

    // A fresh install gets 200 gems, name "You" and the first-launch panel, closed once for good.
    [Fact]
    public void FirstLaunch()
    {
        AssertGems(200);
        Assert.Equal("You", PlayerPrefs.GetString("Name"));
        Assert.Equal("Enter Your Name....", TextOf(Obj("NameField")));
        Assert.True(Menu.FirstLounch.activeSelf && Menu.firstRew.activeSelf);
        Do("click Canvas FpackCloseclose");
        Assert.Equal("+200", Amount);
        Assert.Equal(1, Pref("FirstTimeRew"));
        Assert.False(Menu.FirstLounch.activeSelf);
        Restart();
        Assert.False(Menu.FirstLounch.activeSelf);
        AssertGems(200);
    }

    // Four wins in a row pay 300 gems at the menu start with the achievement bar.
    [Fact]
    public void MenuAchievements()
    {
        CloseFirstLaunch();
        RestartWith(("ConWins", 4));
        Assert.Equal("ACHIEVEMENT UNLOCKED", TextOf(Obj("BarText")));
        Assert.Equal("+300", Amount);
        AssertGems(500);
        Assert.Equal(1, Pref("Taken"));
        Do("wait 2");
        Assert.False(Menu.CoinsAnim.activeSelf);
    }

    // Sound and music off in the menu hold in the round, and on again in the round holds in the menu.
    [Fact]
    public void SoundAndMusic()
    {
        CloseFirstLaunch();
        Do("click Canvas ShowSetting", "click Canvas Soundoff", "click Canvas MusicOff");
        Assert.True(AudioListener.pause && Muted);
        Assert.True(Menu.SoundOffButton.activeSelf && !Menu.MusicButton.activeSelf);
        Assert.True(Menu.MusicOffBtn.activeSelf && !Menu.MusicOnBtn.activeSelf);
        Do("click Canvas TimeAttack", "wait 1");
        Assert.True(AudioListener.pause && Muted);
        Assert.True(Round.SoundOffButton.activeSelf && Round.MusicOffBtn.activeSelf && !Round.MusicOnBtn.activeSelf);
        Do("click Canvas SoundOn", "click Canvas MusicOn", "click Canvas onHomeClick");
        Assert.False(AudioListener.pause || Muted);
        Assert.True(Menu.MusicButton.activeSelf && !Menu.SoundOffButton.activeSelf && Menu.MusicOnBtn.activeSelf);
    }

    // A typed name is stored and shown at the next start; an empty field keeps it.
    [Fact]
    public void PlayerName()
    {
        CloseFirstLaunch();
        Do("type NameField Ada", "click Canvas EditName");
        Assert.Equal("Ada", PlayerPrefs.GetString("Name"));
        Restart();
        Assert.Equal("Ada", TextOf(Obj("NameField")));
        Assert.Equal("Ada", TextOf(Obj("Placeholder")));
        Do("type NameField", "click Canvas EditName");
        Assert.Equal("Ada", PlayerPrefs.GetString("Name"));
    }

    // Facebook and YouTube pay 50 gems once online, then only open the page; offline shows NoInterNet.
    [Fact]
    public void FacebookAndYouTube()
    {
        CloseFirstLaunch();
        Assert.Contains("open url: https://www.facebook.com/examplestudio", Do("click Canvas OpenFB 0"));
        AssertGems(250);
        Assert.False(Menu.FB.activeSelf);
        Assert.Contains("open url: https://www.facebook.com/", Do("click Canvas OpenFB 0"));
        AssertGems(250);
        string offline = Do("offline", "click Canvas OpenYouTube YT");
        Assert.True(Menu.NoInterNet.activeSelf);
        Assert.DoesNotContain("open url", offline);
        AssertGems(250);
        Do("click Canvas HideNoInter", "online");
        Assert.False(Menu.NoInterNet.activeSelf);
        Assert.Contains("open url: https://www.youtube.com/", Do("click Canvas OpenYouTube YT"));
        AssertGems(300);
        Assert.False(Menu.YT.activeSelf);
        Restart();
        Assert.False(Menu.FB.activeSelf || Menu.YT.activeSelf);
    }

    // Rate us opens the store page of the bundle, more games the account's search; both are logged.
    [Fact]
    public void RateUsAndMoreGames()
    {
        string rate = Do("click Canvas RateUs");
        Assert.Contains("open url: market://details?id=com.example.game", rate);
        Assert.Contains("analytics: RateUsButtonClicked", rate);
        string more = Do("click Canvas MoreFun");
        Assert.Contains("open url: market://search?q=NorbeVio&c=apps", more);
        Assert.Contains("analytics: MoreFunButtonClicked", more);
    }

    // Escape toggles the exit menu only with no other panel open; Exit logs and quits.
    [Fact]
    public void Exit()
    {
        Do("key Escape");
        Assert.False(Menu.ExitMenu.activeSelf);
        CloseFirstLaunch();
        Do("key Escape");
        Assert.True(Menu.ExitMenu.activeSelf);
        Do("key Escape");
        Assert.False(Menu.ExitMenu.activeSelf);
        Do("click Canvas ShowSetting", "key Escape", "click Canvas HideSetting");
        Assert.False(Menu.ExitMenu.activeSelf);
        Do("key Escape", "click Canvas ExitPanel");
        Assert.False(Menu.ExitMenu.activeSelf);
        Assert.Contains("analytics: ExitButtonClicked", Do("key Escape", "click Canvas Exit"));
        Assert.True(EngineHost.Quitting);
        Assert.Contains("int FirstTimeRew = 1", File.ReadAllLines(PrefsFile));
    }

    // Settings, achievements, store and no-video panels open and close; seeing achievements drops the red dot.
    [Fact]
    public void MenuPanels()
    {
        CloseFirstLaunch();
        Do("click Canvas ShowSetting");
        Assert.True(Menu.Setting.activeSelf);
        Do("click Canvas HideSetting");
        Assert.False(Menu.Setting.activeSelf);
        Assert.True(Menu.RedDot.activeSelf);
        Do("click Canvas ShowAchievement");
        Assert.True(Menu.Achieve.activeSelf);
        Assert.False(Menu.RedDot.activeSelf);
        Do("click Canvas HideAchievement");
        Assert.False(Menu.Achieve.activeSelf);
        Do("click Canvas Store");
        Assert.True(Menu.StorPanel.activeSelf);
        Do("click StorePanel Close");
        Assert.False(Menu.StorPanel.activeSelf);
        // No command can unload the video, so the no-video message is opened here as DMAD would.
        Menu.NoVideo.SetActive(true);
        Do("click Canvas Vidclose");
        Assert.False(Menu.NoVideo.activeSelf);
    }

    // The daily reward is ready at first; claiming shows +50, pays 50 after 2 s and starts 24 hours.
    [Fact]
    public void DailyReward()
    {
        CloseFirstLaunch();
        Assert.True(Menu.DailyReward_Ready.activeSelf);
        Assert.False(Menu.DailyReward_NotReady.activeSelf);
        Do("click Canvas claimReward");
        Assert.Equal("+50", Amount);
        Assert.Equal(200, Pref("Gems"));
        Do("wait 2");
        AssertGems(250);
        Assert.Equal("23 : 59", Countdown);
        Assert.True(Menu.DailyReward_NotReady.activeSelf && !Menu.DailyReward_Ready.activeSelf);
    }

    // After 15 minutes of play one item unlocks, and never again on a later start.
    [Fact]
    public void FifteenMinuteUnlock()
    {
        CloseFirstLaunch();
        PlayerPrefs.SetInt("GlaxiIndex", 3);
        Do("wait 896");
        Assert.False(Menu.AchievementBar.activeSelf);
        Do("wait 3");
        Assert.Equal("ITEM UNLOCKED", TextOf(Obj("BarText")));
        Assert.Equal(1, Pref("GlaxiOpened3"));
        Assert.Equal(4, Pref("GlaxiIndex"));
        Restart();
        Do("wait 901");
        Assert.Equal(4, Pref("GlaxiIndex"));
        Assert.False(Menu.AchievementBar.activeSelf);
    }

    // Achievements: each pays only at its threshold, once, whatever the others have paid.
    [Fact]
    public void AchievementThresholdsPayOnce()
    {
        CloseFirstLaunch();
        RestartWith(("ConWins", 3), ("Enemyeat", 48), ("GlaxiIndex", 14));
        AssertGems(200);
        Assert.False(Menu.AchievementBar.activeSelf);
        RestartWith(("Enemyeat", 49));
        Assert.Equal("+400", Amount);
        AssertGems(600);
        RestartWith(("GlaxiIndex", 15));
        Assert.Equal("+1500", Amount);
        AssertGems(2100);
        RestartWith(("ConWins", 4));
        Assert.Equal("+300", Amount);
        AssertGems(2400);
        RestartWith(("ConWins", 9), ("Enemyeat", 99), ("GlaxiIndex", 16));
        AssertGems(2400);
        Assert.False(Menu.AchievementBar.activeSelf);
    }

    // Daily reward: the countdown goes on less the time away (restart or pause), and is ready once that covers it.
    [Fact]
    public void DailyCountdownCountsTimeAway()
    {
        CloseFirstLaunch();
        Do("click Canvas claimReward", "wait 2");
        RestartAway(2);
        Do("wait 1");
        Assert.Equal("21 : 59", Countdown);
        Assert.False(Menu.DailyReward_Ready.activeSelf);
        Do("pause");
        PlayerPrefs.SetString("GameOff", (long.Parse(PlayerPrefs.GetString("GameOff")) - TimeSpan.FromHours(1).Ticks).ToString());
        PlayerPrefs.SetInt("INAPPSLOCKED", 1);
        Do("resume");
        Assert.Equal("20 : 59", Countdown);
        RestartAway(21.5);
        Do("wait 1");
        Assert.True(Menu.DailyReward_Ready.activeSelf && !Menu.DailyReward_NotReady.activeSelf);
        Do("click Canvas claimReward", "wait 2");
        AssertGems(300);
        Assert.Equal("23 : 59", Countdown);
    }

    // The random reward shows at visits 3 and 8 with one gift, the rate popup (which Rateclose closes) at 5 and 10.
    [Fact]
    public void MenuVisits()
    {
        CloseFirstLaunch();
        for (int visit = 2; visit <= 10; visit++)
        {
            Visit();
            bool rand = visit % 5 == 3, rate = visit % 5 == 0;
            Assert.Equal(rand, Menu.FirstLounch.activeSelf && Menu.randRew.activeSelf);
            Assert.Equal(rate, Menu.RatePopUp.activeSelf);
            if (rand)
            {
                Assert.Single(Enumerable.Range(0, 3), i => Menu.randRew.transform.GetChild(i).gameObject.activeSelf);
                CloseFirstLaunch();
            }
            if (rate)
            {
                Do("click Canvas Rateclose");
                Assert.False(Menu.RatePopUp.activeSelf);
            }
        }
    }
}
