/*
 * Runs the main menu scene. Awake finds the tagged HourlyReward and CountTimer objects and hands
 * them this menu's UI references. Start seeds first-run PlayerPrefs, restores sound and music
 * state from GameManager, counts menu loads to pick the rate or reward pop-up, and pays pending
 * achievement gems. Most gem grants follow one pattern: show CoinsAnim with a "+N" label, hide it
 * with DestroyTrophies after 2 seconds, add N to the "Gems" pref, refresh the Gems text, and set a
 * pref flag so the grant is paid once. Both game-mode buttons update a shared Played counter
 * before loading scene index 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class MainMenu : MonoBehaviour
{
    public GameObject ExitMenu;
    public GameObject MusicButton;
    public GameObject MusicOnBtn;
    public GameObject MusicOffBtn;
    public GameObject Setting;
    public GameObject NoInterNet;
    public GameObject NoVideo;
    public GameObject randRew;
    public GameObject firstRew;
    public GameObject BgSound;
    public GameObject SoundOffButton;
    public GameObject StorPanel;
    public GameObject YT;
    public GameObject FB;
    public GameObject FirstLounch;
    public GameObject RatePopUp;
    public GameObject Achieve;
    public GameObject RedDot;
    public GameObject CoinsAnim;
    public GameObject AchievementBar;
    public GameObject Loading;
    public Text Gems;
    public Text Entered_Name;
    public Text PlaceHolderTxt;
    /// <summary>
    /// When ticked in the inspector, Start wipes every PlayerPref before anything reads them, so
    /// the menu behaves as on a first run.
    /// </summary>
    public bool ResetPlayerPrefs;

    //------------Hourly Reward Timer
    private HourlyReward HR_Obj;
    /// <summary>
    /// Found by tag in Awake. The only thing this class gives it is AchievementBar.
    /// </summary>
    private CountTimer CTimer;
    public Text RewTimer_Text;
    public Text trophypartictext;
    public GameObject DailyReward_Ready;
    public GameObject DailyReward_NotReady;

    public GameObject TrophyPar;

    void Awake()
    {
        // Either lookup throws if no object carries the tag, because GetComponent is then called
        // on null. The fields set below hand this scene's own UI objects to HourlyReward so it can
        // drive them.
        HR_Obj = GameObject.FindGameObjectWithTag("HourReward").GetComponent<HourlyReward>();
        CTimer = GameObject.FindGameObjectWithTag("CTimer").GetComponent<CountTimer>();
        HR_Obj.HourlyRewardTimerText = this.RewTimer_Text;
        HR_Obj.claimRewardBtn = this.DailyReward_Ready;
        HR_Obj.DailyReward_NotReady = this.DailyReward_NotReady;
        HR_Obj.TrophiesParticles_Parent= this.TrophyPar;
        HR_Obj.CoinsAnim = this.CoinsAnim;
        HR_Obj.Gems = Gems;
        HR_Obj.TrophiesParticle_Text = trophypartictext;
        CTimer.AchievementBar = this.AchievementBar;
        
    }
    // Start is called before the first frame update
    void Start()
    {
        // The wipe comes before the FirstTimeRew read below, so a reset sends the player back down
        // the first-run branch.
        if (ResetPlayerPrefs)
            PlayerPrefs.DeleteAll();

        DMAD.Instance.LogEvent("Scene_1");
        // A missing key reads as 0, so a fresh install gets the default name "You", 200 gems and
        // the first-launch panel. FirstTimeRew becomes 1 only in FpackCloseclose, so this branch,
        // including the reset to 200 gems, repeats on every menu load until that panel is closed.
        if (PlayerPrefs.GetInt("FirstTimeRew") == 0)
        {
            PlayerPrefs.SetString("Name", "You");
            PlayerPrefs.SetInt("Gems", 200);
            FirstLounch.SetActive(true);
            firstRew.SetActive(true);
        }


        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
        // Replaces the inspector value with the object named "Music". MusicOn and MusicOff read
        // its AudioSource, so this lookup must come before the music branch below.
        BgSound = GameObject.Find("Music").gameObject;

        // Calling the handlers rather than only reading the flags puts the buttons and the audio
        // state in line with the stored GameManager values.
        if (GameManager.Instance.isMute == true)
        {
            Soundoff();
        }
        else
        {
            SoundOn();
        }

        if (GameManager.Instance.isMusicOff == true)
        {
            MusicOff();

        }
        else
        {
            MusicOn();
        }

        if (PlayerPrefs.GetInt("fbGem") == 1)
         FB.SetActive(false);
        if (PlayerPrefs.GetInt("ytGem") == 1)
          YT.SetActive(false);

        // Counts menu loads while GameManager keeps its value. At 3 the first-launch panel reopens
        // with the random reward. At 5 the rate pop-up shows and the count returns to 0. Trace:
        // loads give 1, 2, 3 (reward), 4, 5 (rate, then 0), 1 …
        GameManager.Instance.RateCount = GameManager.Instance.RateCount + 1;
        if (GameManager.Instance.RateCount == 5)
        {
            RatePopUp.SetActive(true);
            GameManager.Instance.RateCount = 0;
        }
        
        else if (GameManager.Instance.RateCount == 3)
        {

            FirstLounch.SetActive(true);
            randRew.SetActive(true);

        }
        
               
        // "You" is the first-run default and counts as no name chosen, so the field shows a prompt
        // instead of the stored name.
        if (PlayerPrefs.GetString("Name") == "You")
        {
            Entered_Name.text = "Enter Your Name....";
        }
        else
        {
            Debug.Log("EnterName");
            Entered_Name.text = PlayerPrefs.GetString("Name");
            PlaceHolderTxt.text = PlayerPrefs.GetString("Name");
        }
        // Runs last, so any gems it adds overwrite the Gems text set earlier in Start.
        GiveReward();

    }
    /// <summary>
    /// Checks three achievements, each paid only while its flag is 0 and then flagged 1: ConWins at
    /// least 4 pays 300 (flag "Taken"), Enemyeat at least 49 pays 400 ("MyFirstTime"), and
    /// GlaxiIndex at least 15 pays 1500 ("FirstTime"). If several qualify in one call, all are paid
    /// and the last label written wins, e.g. "+1500".
    /// </summary>
    public void GiveReward() {
        if (PlayerPrefs.GetInt("ConWins") >=4) {
            if (PlayerPrefs.GetInt("Taken") == 0)
            {
                // Switching the bar off and on restarts its activation even when it is already
                // showing.
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).
                    GetComponent<UnityEngine.UI.Text>().text = "ACHIEVEMENT UNLOCKED";
                CoinsAnim.SetActive(true);
                // The label sits at child 0 → child 1 → child 0 of CoinsAnim. GetChild throws if
                // that hierarchy changes shape.
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
                    GetComponent<Text>().text = "+300";
                // Called by name after 2 seconds. DestroyTrophies only deactivates CoinsAnim;
                // nothing is destroyed.
                Invoke("DestroyTrophies", 2f);
                // The 300 grant shares the ConWins and "Taken" keys with PlayReward's "300"
                // reward, so whichever runs first pays and the other then sees Taken = 1.
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 300);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("Taken", 1);
            }
        }
        if (PlayerPrefs.GetInt("Enemyeat") >= 49)
        {
            if (PlayerPrefs.GetInt("MyFirstTime") == 0)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).
                    GetComponent<UnityEngine.UI.Text>().text = "ACHIEVEMENT UNLOCKED";
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
                    GetComponent<Text>().text = "+400";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 400);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("MyFirstTime",1);
            }
        }

        if (PlayerPrefs.GetInt("GlaxiIndex") >= 15)
        {
            if (PlayerPrefs.GetInt("FirstTime") == 0)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).
                    GetComponent<UnityEngine.UI.Text>().text = "ACHIEVEMENT UNLOCKED";
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
                    GetComponent<Text>().text = "+1500";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1500);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("FirstTime", 1);
            }
        }
    }

    /// <summary>
    /// Shows the loading panel and clears isTeam. While Played is not exactly 4, it increments
    /// Played and loads scene 2 at once. At 4 it unlocks the next GlaxiIndex entry and delays the
    /// load by 1.5 s so the bar can show; GoToNextScene then does the increment. Example: Played 4,
    /// GlaxiIndex 2 → "GlaxiOpened2" set to 0, GlaxiIndex 3, Played 5. Because the test is
    /// equality, every Played value above 4 takes the plain path.
    /// </summary>
    public void TimeAttack()
    {
        Loading.SetActive(true);
        GameManager.Instance.isTeam = false;
        if (PlayerPrefs.GetInt("Played") == 4)
        {
            AchievementBar.SetActive(false);
            AchievementBar.SetActive(true);
            AchievementBar.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "ITEM UNLOCKED";
            // The key is built from the index before it is incremented on the next line.
            PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), 0);
            PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
            Invoke("GoToNextScene", 1.5f);
        }
        else
        {
            PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
            SceneManager.LoadScene(2);
        }
    }
    /// <summary>
    /// Identical to TimeAttack except that isTeam is set to true, which ReviveTimer reads to choose
    /// its behaviour.
    /// </summary>
    public void TeamAttack()
    {
        Loading.SetActive(true);
        GameManager.Instance.isTeam = true;

        if (PlayerPrefs.GetInt("Played")==4) {
            AchievementBar.SetActive(false);
            AchievementBar.SetActive(true);
            AchievementBar.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "ITEM UNLOCKED";
            PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), 0);
            PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
            Invoke("GoToNextScene", 1.5f);
        }
        else
        {
            PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
            SceneManager.LoadScene(2);
        }
    }
    /// <summary>
    /// Invoked by name from the unlock branches, so it must stay public or at least keep its name.
    /// </summary>
    public void GoToNextScene() {
        PlayerPrefs.SetInt("Played", PlayerPrefs.GetInt("Played") + 1);
        SceneManager.LoadScene(2);

    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the exit menu only while the store, settings, rate, first-launch and
        // achievement panels are all closed, so Escape does nothing over those panels.
        if (!StorPanel.activeSelf && !Setting.activeSelf && !RatePopUp.activeSelf && !FirstLounch.activeSelf && !Achieve.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (ExitMenu.activeSelf == false)
                {
                    ExitMenu.SetActive(true);
                }
                else if (ExitMenu.activeSelf == true)
                {
                    ExitMenu.SetActive(false);
                }
            }
        }
    }

    public void ExitPanel()
    {
        // Clears GameManager.isStop. Move and ReviveTimer also read or write that flag.
        GameManager.Instance.isStop = false;
        ExitMenu.SetActive(false);
    }

    public void ShowAchievement()
    {
        RedDot.SetActive(false);
        Achieve.SetActive(true);
    }
    public void HideAchievement()
    {
        Achieve.SetActive(false);
    }

    public void Exit()
    {
        FirebaseAnalytics.LogEvent("ExitButtonClicked");
        Application.Quit();
    }
    public void RateUs()
    {
        Debug.Log("RateUs");
        FirebaseAnalytics.LogEvent("RateUsButtonClicked");
        // The address comes from DMAD.ShowRateUs; isStop is cleared after the page is requested.
        Application.OpenURL(DMAD.Instance.ShowRateUs());
        GameManager.Instance.isStop = false;
    }
    public void MoreFun()
    {
        Debug.Log("More Fun");
        FirebaseAnalytics.LogEvent("MoreFunButtonClicked");
        Application.OpenURL(DMAD.Instance.ShowMoreFun());
    }

    /// <summary>
    /// Only a button named "0" gets the internet check and the one-time 50 gems guarded by "fbGem".
    /// Any other button skips straight to opening the page, even when offline.
    /// </summary>
    public void OpenFB(GameObject btn)
    {
        if (btn.name == "0")
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                NoInterNet.SetActive(true);
                Debug.Log("Error. Check internet connection!");
                return;
            }
            else if (PlayerPrefs.GetInt("fbGem") == 0)
            {

                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
                    GetComponent<Text>().text = "+50";
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 50);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                FB.SetActive(false);
                PlayerPrefs.SetInt("fbGem", 1);

            }
        }
        // The link is a fixed address. When the paying branch runs, the reward is credited before
        // this call.
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    /// <summary>
    /// btn is not read. Unlike OpenFB, the offline check applies to every call and returns before
    /// the page opens; the 50 gems are paid once, guarded by "ytGem".
    /// </summary>
    public void OpenYouTube(GameObject btn)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInterNet.SetActive(true);
            Debug.Log("Error. Check internet connection!");
            return;

        } else if (PlayerPrefs.GetInt("ytGem") == 0)
        {

            CoinsAnim.SetActive(true);
            CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
                GetComponent<Text>().text = "+50";
            Invoke("DestroyTrophies", 2f);
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 50);
            Gems.text = PlayerPrefs.GetInt("Gems").ToString();
            YT.SetActive(false);
            PlayerPrefs.SetInt("ytGem", 1);

        }
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void ShowSetting()
    {
        Setting.SetActive(true);
    }

    public void HideSetting()
    {
        Setting.SetActive(false);
    }
    public void Store()
    {
        StorPanel.SetActive(true);
    }
   
    /// <summary>
    /// Pausing AudioListener silences all audio. The two buttons swap visibility so only the one
    /// for the current state shows.
    /// </summary>
    public void Soundoff()
    {

        GameManager.Instance.isMute = true;
        SoundOffButton.SetActive(true);
        MusicButton.SetActive(false);
        AudioListener.pause = true;
    }
    public void SoundOn()
    {
        GameManager.Instance.isMute = false;
        SoundOffButton.SetActive(false);
        MusicButton.SetActive(true);
        AudioListener.pause = false;
    }
    /// <summary>
    /// Mutes or unmutes only the AudioSource on BgSound, separately from the global pause set by
    /// Soundoff and SoundOn.
    /// </summary>
    public void MusicOn()
    {
        GameManager.Instance.isMusicOff = false;
        MusicOffBtn.SetActive(false);
        MusicOnBtn.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = false;
    }
    public void MusicOff()
    {
        GameManager.Instance.isMusicOff = true;
        MusicOnBtn.SetActive(false);
        MusicOffBtn.SetActive(true);
        BgSound.GetComponent<AudioSource>().mute = true;

    }
    /// <summary>
    /// Persists "RemoveAd" as 1, then asks DMAD to hide the banners.
    /// </summary>
    public void RemoveAds()
    {
        PlayerPrefs.SetInt("RemoveAd", 1);
        DMAD.Instance.HideAllBanner();
    }

    
    /// <summary>
    /// Offline, it only shows the no-internet panel. Online, it sets isFromGamePlay false and
    /// isGemsRew true on GameManager before requesting the video from DMAD.
    /// </summary>
    public void RewardVid()
    {

        if (Application.internetReachability == NetworkReachability.NotReachable) {

            NoInterNet.SetActive(true);
        }
        else {

            GameManager.Instance.isFromGamePlay = false;
            GameManager.Instance.isGemsRew = true;
            DMAD.Instance.ShowRewardBasedVideo();

        }
            


    }
    
    public void HideNoInter()
    {
        NoInterNet.SetActive(false);
    }

    public void Vidclose()
    {
        NoVideo.SetActive(false);
    }
    public void Rateclose()
    {
        RatePopUp.SetActive(false);

    }
    /// <summary>
    /// Plays the "+200" animation only while FirstTimeRew is 0, then sets it to 1, which stops
    /// Start's first-run branch. The 200 gems themselves are written in Start.
    /// </summary>
    public void FpackCloseclose()
    {
        if (PlayerPrefs.GetInt("FirstTimeRew") == 0)
        {
            CoinsAnim.SetActive(true);
            CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
                GetComponent<Text>().text = "+200";
            Invoke("DestroyTrophies", 2f);
            PlayerPrefs.SetInt("FirstTimeRew", 1);
        }
        FirstLounch.SetActive(false);

    }

    /// <summary>
    /// Only hides CoinsAnim; it is the delayed end of every reward animation here.
    /// </summary>
    void DestroyTrophies()
    {
        CoinsAnim.SetActive(false);
    }
    /// <summary>
    /// An empty field leaves the stored name unchanged.
    /// </summary>
    public void EditName()
    {


        if (Entered_Name.text.Length > 0)
        {
           PlayerPrefs.SetString("Name", Entered_Name.text);
            Debug.Log(PlayerPrefs.GetString("Name"));


        }
    }

    /// <summary>
    /// Plays only the "+50" animation; no gems are added in this method.
    /// </summary>
    public void GiveGems()
    {
        CoinsAnim.SetActive(true);
        CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).
            GetComponent<Text>().text = "+50";
        Invoke("DestroyTrophies", 2f);
    }

    /// <summary>
    /// Delegates to the HourlyReward component found in Awake.
    /// </summary>
    public void claimReward()
    {
        HR_Obj.claimReward();
    }
}
