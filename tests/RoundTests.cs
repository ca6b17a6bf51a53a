using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The round and the rules it rests on, driven through the host's commands.</summary>
public class RoundTests : GameTest
{
    static StartGame Round => Object.FindObjectOfType<StartGame>();

    static GameManager GM => GameManager.Instance;

    static GameObject Player => Round.MyPlayer;

    static Timer Clock => Round.Timer.transform.GetChild(0).GetComponent<Timer>();

    static GameObject[] Rivals => Enumerable.Range(0, Round.Penemy.transform.childCount)
        .Select(i => Round.Penemy.transform.GetChild(i).gameObject).ToArray();

    /// <summary>A rival that wanders, not hidden, shielded, chasing, fleeing or resting.</summary>
    static bool Idle(GameObject e)
    {
        Enemy en = e.GetComponent<Enemy>();
        return e.activeSelf && en.canDestroy && !en.isAttack && !en.isEscape && !en.isWait;
    }

    /// <summary>The object at that chain of child indexes under go.</summary>
    static GameObject Kid(GameObject go, params int[] path)
    {
        return path.Aggregate(go.transform, (t, i) => t.GetChild(i)).gameObject;
    }

    static Image ImageOf(GameObject go, params int[] path)
    {
        return Kid(go, path).GetComponent<Image>();
    }

    static string Label(GameObject go, params int[] path)
    {
        return TextOf(Kid(go, path));
    }

    static void Scale(GameObject go, float s)
    {
        go.transform.localScale = new Vector3(s, s, 1);
    }

    /// <summary>Goes home from a running round, then presses the mode button (seeded) until the round runs.</summary>
    static void Play(string mode)
    {
        if (Round != null)
        {
            Do("click Canvas onHomeClick");
        }
        Random.InitState(7);
        Do("click Canvas " + mode);
        if (Round == null)
        {
            Do("wait 1.6");
        }
    }

    /// <summary>Moves the item onto the player for a frame, then back, as many times.</summary>
    static void Feed(GameObject item, int times = 1)
    {
        Vector3 home = item.transform.position;
        for (int i = 0; i < times; i++)
        {
            item.transform.position = Player.transform.position;
            EngineHost.Step();
            item.transform.position = home;
            EngineHost.Step();
        }
    }

    /// <summary>The way the game kills the player.</summary>
    static void Kill()
    {
        Do("click Canvas DestroyObj Game/Player");
    }

    /// <summary>A solo round where the player ends at the given size; the clock runs out.</summary>
    static void SoloRound(float size)
    {
        Play("TimeAttack");
        Scale(Player, size);
        Clock.Seconds = 1;
        Do("wait 2.2");
    }

    /// <summary>A team round that ends with these scores when the player dies with no video to watch.</summary>
    static void TeamRound(float mine, float team1, float team2)
    {
        Play("TeamAttack");
        GM.PlayerScore = mine;
        GM.Team1Score = team1;
        GM.Team2Score = team2;
        Do("offline");
        Kill();
        Do("online");
    }

    // The mode buttons load the round solo or team; the fifth play unlocks a galaxy and loads 1.5 s later.
    [Fact]
    public void StartRound()
    {
        Do("click Canvas TimeAttack");
        Assert.NotNull(Round);
        Assert.False(GM.isTeam);
        Assert.True(Round.Timer.activeSelf);
        Assert.False(Round.PieChart.activeSelf);
        Assert.Equal(1, Pref("Played"));

        Do("click Canvas onHomeClick");
        PlayerPrefs.SetInt("Played", 4);
        Do("click Canvas TeamAttack");
        Assert.True(Obj("Loading").activeSelf);
        Assert.Equal("ITEM UNLOCKED", Label(Obj("AchievementBar"), 0));
        Assert.Equal(1, Pref("GlaxiIndex"));
        Do("wait 1.4");
        Assert.Null(Round);
        Do("wait 0.2");
        Assert.NotNull(Round);
        Assert.True(GM.isTeam);
        Assert.True(Round.PieChart.activeSelf);
        Assert.False(Round.Timer.activeSelf);
        Assert.Equal(5, Pref("Played"));
    }

    // Chosen skin and galaxy, six solo rivals in other skins, 4 + 4 + 3 team blobs in three skins, the 7-streak shield.
    [Fact]
    public void RoundSetup()
    {
        PlayerPrefs.SetInt("SkinIndex", 1);
        PlayerPrefs.SetInt("SkinOpened0", 2);
        PlayerPrefs.SetInt("GlaxiIndex", 1);
        PlayerPrefs.SetInt("GlaxiOpened0", 3);
        PlayerPrefs.SetInt("ConWins", 7);
        Do("click Canvas Store", "click IAP onBtnClick Skin2", "click IAP onBtnClick Galaxy3");
        Play("TimeAttack");
        Assert.Equal("skin2", ImageOf(Player, 0).sprite.name);
        Assert.Equal("galaxy3", ImageOf(Round.Glaxy, 0).sprite.name);
        Assert.True(Kid(Round.Effect, 3).activeSelf);
        Assert.Equal(6, Rivals.Length);
        Assert.All(Rivals, e => Assert.NotEqual("skin2", ImageOf(e, 0).sprite.name));
        Assert.True(Kid(Player, 3).activeSelf);
        Do("wait 4.9");
        Assert.True(GM.isShield);
        Do("wait 0.2");
        Assert.False(Kid(Player, 3).activeSelf);
        Assert.False(GM.isShield);

        Play("TeamAttack");
        Assert.Equal(new[] { "Player", "Team1", "Team2" }, Rivals.GroupBy(e => e.name).Select(g => g.Key).OrderBy(n => n));
        Assert.Equal(new[] { 4, 4, 3 }, new[] { "Team1", "Team2", "Player" }.Select(n => Rivals.Count(e => e.name == n)));
        string[] skins = Rivals.GroupBy(e => e.name).Select(g => g.Select(e => ImageOf(e, 0).sprite.name).Distinct().Single()).ToArray();
        Assert.Equal(3, skins.Distinct().Count());
        Assert.Contains(ImageOf(Player, 0).sprite.name, skins);
    }

    // A finger moves the player toward it and stops at the edge; a mouse drag moves it by fixed steps.
    [Fact]
    public void Moving()
    {
        // No finger is down yet, and nothing fails.
        Assert.DoesNotContain("Exception", Do("click Canvas TimeAttack", "wait 0.5"));
        Do("touch 0 240", "wait 3", "release");
        Vector3 p = Player.transform.position;
        Assert.InRange(p.x, -3f, 3f);
        Assert.Equal(240f, p.y);
        Do("wait 0.5");
        Assert.Equal(p, Player.transform.position);

        Do($"mouse {p.x} 240", $"mouse {p.x + 60} 240", "wait 0.2", "mouseup");
        Assert.Equal(p.x + 33, Player.transform.position.x);
        Assert.Equal(240f, Player.transform.position.y);
    }

    // A star, a smaller rival (back shielded 3 s later) and the bonus are eaten; SuperNova shelters; Split lasts 30 s.
    [Fact]
    public void Eating()
    {
        Play("TimeAttack");
        Do("touch 400 0", "wait 0.4", "release");
        Assert.Equal(0.6f, GM.PlayerScore, 3);

        GameObject small = Rivals.First(Idle);
        Scale(small, 0.5f);
        Feed(small);
        Assert.Equal(1, Pref("Enemyeat"));
        Assert.False(small.activeSelf);
        Assert.Equal(1.2f, GM.PlayerScore, 3);
        Do("wait 2.9");
        Assert.False(small.activeSelf);
        Do("wait 0.2");
        Assert.True(small.activeSelf);
        Assert.True(Kid(small, 3).activeSelf);

        GameObject bonus = Obj("Bonus");
        Feed(bonus);
        Assert.False(bonus.activeSelf);
        Assert.Equal(1.8f, GM.PlayerScore, 3);

        GameObject big = Rivals.First(Idle);
        Scale(big, 2);
        Player.transform.position = Obj("SuperNova").transform.position;
        Do("wait 0.1");
        Assert.False(Player.GetComponent<Move>().canDestroy);
        Feed(big);
        Assert.True(ImageOf(Player, 0).enabled);
        Assert.False(Round.RevivePopUp.activeSelf);

        Play("TeamAttack");
        Player.transform.position = Obj("SuperNova").transform.position;
        Feed(Round.Split);
        Assert.True(Kid(Player, 1).activeSelf);
        Assert.False(ImageOf(Player, 0).enabled);
        Do("wait 29.9");
        Assert.True(Kid(Player, 1).activeSelf);
        Do("wait 0.2");
        Assert.False(Kid(Player, 1).activeSelf);
        Assert.True(ImageOf(Player, 0).enabled);
        Assert.Equal(0, Pref("Revive"));
    }

    // Rivals wander in bounds, flee Red, chase and eat a smaller player; Red eats a rival that comes back as itself.
    [Fact]
    public void Enemies()
    {
        Play("TimeAttack");
        Do("wait 5");
        Assert.All(Rivals.Where(e => e.activeSelf), e => Assert.InRange(e.transform.position.x, -2f, 802f));
        Assert.All(Rivals.Where(e => e.activeSelf), e => Assert.InRange(e.transform.position.y, -2f, 482f));

        GameObject red = Obj("Red"), prey = Rivals.First(Idle), runner = Rivals.Last(Idle);
        prey.transform.position = red.transform.position;
        runner.transform.position = red.transform.position - new Vector3(100, 0, 0);
        Do("wait 0.1");
        Assert.False(prey.activeSelf);
        Assert.True(runner.GetComponent<Enemy>().isEscape);
        Assert.True(runner.transform.position.x < 540);

        GameObject hunter = Rivals.First(Idle);
        Scale(hunter, 1.5f);
        hunter.transform.position = Player.transform.position + new Vector3(0, 100, 0);
        Do("wait 0.1");
        Assert.True(hunter.GetComponent<Enemy>().isAttack);
        Do("wait 2");
        Assert.False(ImageOf(Player, 0).enabled);
        Assert.True(Round.RevivePopUp.activeSelf);

        Do("wait 1");
        Assert.True(prey.activeSelf);
        Assert.All(Rivals, e => Assert.Same(e, Kid(e, 0).GetComponent<EnemyCollision>().MyPar));
    }

    // A dead solo player gets the draining revive popup and comes back at a spawn point, shielded for 3 s.
    [Fact]
    public void DeathAndRevive()
    {
        Play("TimeAttack");
        Kill();
        Assert.True(Round.RevivePopUp.activeSelf);
        Assert.False(ImageOf(Player, 0).enabled);
        Do("wait 2.5");
        Assert.InRange(ImageOf(Round.RevivePopUp, 0).fillAmount, 0.45f, 0.55f);
        Do("wait 2.6");
        Assert.False(Round.RevivePopUp.activeSelf);
        Assert.True(ImageOf(Player, 0).enabled);
        Assert.Contains(Player.transform.position, Round.playerpos.Select(s => s.transform.position));
        Assert.True(Kid(Player, 3).activeSelf);
        Assert.Equal(1, Pref("Revive"));
        Do("wait 3");
        Assert.False(Kid(Player, 3).activeSelf);
        Assert.False(GM.isShield);
    }

    // Warning at 10 s; the board ranks the biggest first; at 0 the score board, one marked row, its gems, a win and an interstitial.
    [Fact]
    public void SoloRoundEnd()
    {
        int gems = Pref("Gems");
        Play("TimeAttack");
        Do("wait 0.1");
        // Every blob starts at one size, so the board first draws the player sixth, in row 5.
        Assert.Equal(("You", 6), (Label(Round.LeaderBoard, 5, 1), Clock.Pos));
        Scale(Player, 2);
        Clock.Seconds = 11;
        Do("wait 1.1");
        Assert.Equal("10", TextOf(Clock.gameObject));
        Assert.True(Clock.LeftTime.activeSelf);
        Assert.Equal("You", Label(Round.LeaderBoard, 0, 1));
        Assert.Equal(1, Clock.Pos);

        string said = Do("wait 10", "wait 1.1");
        GameObject board = Round.ScorePopUp;
        Assert.True(board.activeSelf);
        Assert.False(Round.LeaderBoard.activeSelf);
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 6).Where(i => Kid(board, i, 3).activeSelf));
        Assert.Equal("1. You", Label(board, 0, 1));
        int won = Pref("Gems") - gems;
        Assert.InRange(won, 300, 349);
        Assert.Equal(won.ToString(), Label(board, 0, 2));
        Assert.Equal(gems.ToString(), Label(board, 7, 0));
        Assert.Equal(1, Pref("Wins"));
        Assert.Equal(1, Pref("ConWins"));
        Assert.Contains("AdShown_Scene_2", said);
    }

    // The pie follows the scores; a death with no video ends the team round with trophies, gems and a win.
    [Fact]
    public void TeamRoundEnd()
    {
        int gems = Pref("Gems");
        Play("TeamAttack");
        Feed(Round.Star, 5);
        Do("wait 0.1");
        float total = GM.PlayerScore + GM.Team1Score + GM.Team2Score;
        Assert.Equal(GM.PlayerScore / total, ImageOf(Round.PieChart, 0).fillAmount, 3);
        Assert.Equal(GM.Team1Score / total, ImageOf(Round.PieChart, 1).fillAmount, 3);

        GM.Team1Score = GM.Team2Score = GM.PlayerScore - 0.1f;
        Do("offline");
        Kill();
        GameObject end = Round.EndPopUp;
        Assert.True(end.activeSelf);
        Assert.Equal("3", Label(end, 1, 0));
        Assert.Equal(gems.ToString(), Label(end, 5, 0));
        Assert.Equal(gems + 3, Pref("Gems"));
        Assert.True(Kid(end, 6).activeSelf);
        Assert.Equal(ImageOf(Round.PieChart, 0).fillAmount, ImageOf(end, 2, 0).fillAmount);
        Assert.Equal(1, Pref("Wins"));
    }

    // Pause and resume, home, no video offline, continue ("+N", home 2 s later) and the double reward ("+2N").
    [Fact]
    public void RoundControls()
    {
        Play("TeamAttack");
        Do("click Canvas onpauseClick");
        Assert.True(Round.pausePopUp.activeSelf);
        Do("click Canvas onResumeClick");
        Assert.False(Round.pausePopUp.activeSelf);
        Assert.False(GM.isStop);
        Do("click Canvas onHomeClick");
        Assert.Null(Round);
        Assert.False(GM.isTeam);

        SoloRound(2);
        int n = Mathf.RoundToInt(GM.PlayerScore), gems = Pref("Gems");
        Do("offline", "click Canvas WatchVid");
        Assert.True(Round.NoInterNet.activeSelf);
        Do("click Canvas HideNoInter", "online");
        Assert.False(Round.NoInterNet.activeSelf);
        Assert.Equal(gems, Pref("Gems"));
        Do("click Canvas onContinueClick");
        Assert.Equal("+" + n, Label(Round.CoinsAnim, 0, 1, 0));
        Do("wait 2");
        Assert.Null(Round);
        Assert.NotNull(Obj("Canvas").GetComponent<MainMenu>());

        SoloRound(2);
        n = Mathf.RoundToInt(GM.PlayerScore);
        gems = Pref("Gems");
        Do("click Canvas WatchVid", "wait 0.5");
        Assert.Equal(gems + n, Pref("Gems"));
        Assert.Equal("+" + 2 * n, Label(Round.CoinsAnim, 0, 1, 0));
        Assert.False(Kid(Round.ScorePopUp, 9).activeSelf);
        Do("click Canvas onContinueClick");
        Assert.Null(Round);
    }

    // Growth every Target items, Target rising by MultipleFactor; GrowthRate + 0.5 per item; a rival on target grows more.
    [Fact]
    public void GrowthAndScore()
    {
        Play("TimeAttack");
        GameObject star = Round.Star;
        Feed(star, 2);
        Assert.Equal(1f, Player.transform.localScale.x);
        Feed(star);
        Assert.Equal(1.1f, Player.transform.localScale.x, 4);
        Assert.Equal(5, GM.Target);
        Feed(star, 4);
        Assert.Equal(1.1f, Player.transform.localScale.x, 4);
        Feed(star);
        Assert.Equal(1.2f, Player.transform.localScale.x, 4);
        Assert.Equal(7, GM.Target);
        Assert.Equal(8 * 0.6f, GM.PlayerScore, 3);

        Feed(star, 6);
        GameObject rival = Rivals.First(Idle);
        Scale(rival, 0.5f);
        Feed(rival);
        Assert.Equal(1.4f, Player.transform.localScale.x, 4);
        Assert.Equal(9, GM.Target);
        Assert.Equal(15 * 0.6f, GM.PlayerScore, 3);

        Scale(Player, 2);
        Feed(star, 9);
        Assert.Equal(2.15f, Player.transform.localScale.x, 4);
        float score = GM.PlayerScore;
        Feed(star);
        Assert.Equal(score + 0.65f, GM.PlayerScore, 3);
    }

    // Team revives: under 50 stored, by video up to VideoRespawanTime, else the end; from 50, 3 free, 2 by video, then the end.
    [Fact]
    public void TeamReviveRules()
    {
        Play("TeamAttack");
        Do("offline");
        Kill();
        Assert.True(Round.EndPopUp.activeSelf);
        Assert.True(Kid(Round.EndPopUp, 6).activeSelf);
        Assert.False(Kid(Round.EndPopUp, 4).activeSelf);
        Do("online");

        Play("TeamAttack");
        for (int i = 0; i < 2; i++)
        {
            ReviveByVideo();
        }
        Kill();
        Assert.True(Round.EndPopUp.activeSelf);
        Assert.Equal(2, Pref("Revive"));

        PlayerPrefs.SetInt("Revive", 50);
        Play("TeamAttack");
        for (int i = 0; i < 3; i++)
        {
            Kill();
            Assert.True(Round.RevivePopUp.activeSelf);
            Assert.False(Kid(Round.RevivePopUp, 4).activeSelf);
            Do("wait 5.1");
            Assert.True(ImageOf(Player, 0).enabled);
            Do("wait 3");
        }
        ReviveByVideo();
        ReviveByVideo();
        Kill();
        Assert.True(Round.EndPopUp.activeSelf);
        Assert.False(Round.RevivePopUp.activeSelf);
        Assert.Equal(55, Pref("Revive"));
    }

    /// <summary>The player dies, is offered a video, watches it and is back; its shield runs out.</summary>
    static void ReviveByVideo()
    {
        Kill();
        Assert.True(Round.RevivePopUp.activeSelf);
        Assert.True(Kid(Round.RevivePopUp, 4).activeSelf);
        Assert.False(Round.EndPopUp.activeSelf);
        Do("click Canvas WatchVid", "wait 0.5");
        Assert.False(Round.RevivePopUp.activeSelf);
        Assert.True(ImageOf(Player, 0).enabled);
        Do("wait 3");
    }

    // The third win and each third streak win unlock skins, solo (Timer, first place) and team (Dead).
    [Fact]
    public void WinsAndStreakUnlocks()
    {
        SoloRound(2);
        SoloRound(2);
        Assert.Equal(0, Pref("SkinIndex"));
        SoloRound(2);
        Assert.Equal("ITEM UNLOCKED", Label(Round.AchievementBar, 0));
        Assert.Equal(2, Pref("SkinIndex"));
        Assert.Equal(0, Pref("SkinOpened0"));
        Assert.Equal(1, Pref("SkinOpened1"));
        Assert.Equal(3, Pref("Wins"));
        Assert.Equal(3, Pref("ConWins"));

        SoloRound(0.5f);
        Assert.Equal(0, Pref("ConWins"));
        TeamRound(3, 1, 1);
        TeamRound(3, 1, 1);
        Assert.Equal(2, Pref("SkinIndex"));
        TeamRound(3, 1, 1);
        Assert.Equal(3, Pref("SkinIndex"));
        Assert.Equal(1, Pref("SkinOpened2"));
        Assert.Equal(6, Pref("Wins"));
        Assert.Equal(3, Pref("ConWins"));
    }

    // A loss resets the streak and keeps the wins: last place solo (paid row 5's gems), a tie with a team.
    [Fact]
    public void LossResetsStreak()
    {
        PlayerPrefs.SetInt("Wins", 5);
        PlayerPrefs.SetInt("ConWins", 5);
        int gems = Pref("Gems");
        SoloRound(0.5f);
        Assert.Equal(6, Clock.Pos);
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 6).Where(i => Kid(Round.ScorePopUp, i, 3).activeSelf));
        Assert.InRange(Pref("Gems") - gems, 80, 109);
        Assert.Equal(0, Pref("ConWins"));

        PlayerPrefs.SetInt("ConWins", 5);
        TeamRound(2, 2, 1);
        Assert.Equal(0, Pref("ConWins"));
        Assert.Equal(5, Pref("Wins"));
    }
}
