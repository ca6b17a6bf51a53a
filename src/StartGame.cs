/*
 * Runs one gameplay round. Start applies the chosen skin and galaxy, sets up team or solo mode and
 * spawns the opponents at random points inside Bounds; the other methods then answer UI buttons,
 * deaths and reward callbacks. Deaths arrive through DestroyObj: an enemy is hidden and brought
 * back by EnemyCreat and then ResetEnemy, while the player goes through Resurrection. Resurrection
 * either offers a revive, which ends in StartShield and StopShield, or ends the round with
 * ShowEndPopUp and Dead. Shared state sits on GameManager.Instance, chiefly isStop, isShield and
 * the scores, and lasting progress (Gems, Wins, ConWins, Revive, unlocked skins) is kept in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Purchasing;

public class StartGame : MonoBehaviour
{

    public GameObject Star;
    public GameObject PStar;

    public GameObject Enemy;
    public GameObject Penemy;

    public GameObject Timer;
    public GameObject PieChart;
    public GameObject LeaderBoard;
    public GameObject Extra;
    public GameObject pausePopUp;

    public GameObject MyPlayer;
    public GameObject Glaxy;
    public GameObject NoVideo;
    public GameObject RevivePopUp;
    public GameObject EndPopUp;
    public GameObject Split;
    public GameObject Effect;
    public GameObject NoInterNet;
    public GameObject ScorePopUp;
    public GameObject TeamColor;

    public int Scount;
    /// <summary>
    /// Ecount is how many opponents Start spawns; team mode overrides it to 11.
    /// </summary>
    public int Ecount;
    public int NovaCount;

    public GameObject[] Bounds;

    public Sprite[] PlayerSprite;
    public Sprite[] GlaxySprite;

    public Color[] PieCharCol;

    public GameObject MusicButton;
    public GameObject MusicOnBtn;
    public GameObject MusicOffBtn;
    public GameObject SoundOffButton;

    public GameObject BgSound;
    public GameObject Loading;

    public GameObject CoinsAnim;

    public GameObject AchievementBar;

    /// <summary>
    /// Score of the last enemy removed in solo mode, handed to EnemyCreat; team mode never writes
    /// it, so it keeps its earlier value (0 at first).
    /// </summary>
    float score;
    /// <summary>
    /// Revives granted in this round; only StartShield raises it, and Resurrection reads it to pick
    /// the next revive offer.
    /// </summary>
    int count;

    int Team1ID;
    int Team2ID;
    /// <summary>
    /// Per-round cap on video revives, used while the lifetime Revive count is below 50.
    /// </summary>
    public int VideoRespawanTime;

    /// <summary>
    /// Respawn points; StartShield copies the localPosition of a random one.
    /// </summary>
    public GameObject[] playerpos;

    private CountTimer CTimer;

    float r;
    float g;
    float b;

    /// <summary>
    /// A scene object tagged CTimer with a CountTimer component must exist. Awake runs before every
    /// Start, so that timer holds AchievementBar before gameplay begins.
    /// </summary>
    void Awake()
    {
        CTimer = GameObject.FindGameObjectWithTag("CTimer").GetComponent<CountTimer>();
        CTimer.AchievementBar = AchievementBar;
    }
    void  Start()
    {

        float Vel1 = 0.58f;
        float Vel2 = 0.32f;

        Debug.Log("Vel1: " + Mathf.RoundToInt(Vel1) );
        Debug.Log("Vel2: " + Mathf.RoundToInt(Vel2));

        // BgSound has to be found before MusicOn or MusicOff below, because both mute or unmute
        // its AudioSource.
        BgSound = GameObject.Find("Music").gameObject;
        DMAD.Instance.LogEvent("Scene_2");

        if (GameManager.Instance.isMute)
        {
            Soundoff();
        }
        else
        {
            SoundOn();
        }

        if (GameManager.Instance.isMusicOff)
        {
            MusicOff();
        }
        else
        {
            MusicOn();
        }

        // Scores and the reward flag are cleared so nothing carries over from the previous round.
        GameManager.Instance.PlayerScore = 0;
        GameManager.Instance.Team1Score = 0;
        GameManager.Instance.Team2Score = 0;
        GameManager.Instance.MyPlayerScore = 0;
        GameManager.Instance.isSucssesful = false;

        // SkinId indexes PlayerSprite; child 0 and every child of child 1 get the same sprite.
        MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[GameManager.Instance.SkinId];

        for(int i = 0; i < MyPlayer.transform.GetChild(1).transform.childCount; i++)
        {
            MyPlayer.transform.GetChild(1).transform.GetChild(i).GetComponent<Image>().sprite = PlayerSprite[GameManager.Instance.SkinId];
        }

            for (int i = 0; i < Glaxy.transform.childCount; i++)
        {
            Glaxy.transform.GetChild(i).GetComponent<Image>().sprite = GlaxySprite[GameManager.Instance.GlaxyId];
        }

        // GlaxyId picks both the galaxy sprite and which Effect child is switched on, so Effect
        // needs one child per galaxy id.
        Effect.transform.GetChild(GameManager.Instance.GlaxyId).gameObject.SetActive(true);

        if (GameManager.Instance.isTeam)
        {
            Timer.SetActive(false);
            PieChart.SetActive(true);
            LeaderBoard.SetActive(false);
            TeamColor.SetActive(true);
            // The 11 opponents split by spawn index: 0 to 3 join Team1, 4 to 7 join Team2, and 8
            // to 10 join the player's side.
            Ecount = 11;
        }
        else
        {
            Timer.SetActive(true);
            PieChart.SetActive(false);
            LeaderBoard.SetActive(true);
        }

        if(GameManager.Instance.isTeam)
        {

            Team1ID = UnityEngine.Random.Range(0, PlayerSprite.Length);
            Team2ID = UnityEngine.Random.Range(0, PlayerSprite.Length);

            // Both ids are redrawn until the player's skin and the two team skins all differ.
            // PlayerSprite needs at least three entries or this loop never ends.
            while (Team1ID == GameManager.Instance.SkinId || Team1ID == Team2ID || Team2ID == GameManager.Instance.SkinId)
            {
                Team1ID = UnityEngine.Random.Range(0, PlayerSprite.Length);
                Team2ID = UnityEngine.Random.Range(0, PlayerSprite.Length);
            }

        }


        for (int i = 0; i < Ecount; i++)
        {

            // Bounds 0 and 1 give the x range and Bounds 2 and 3 the y range, so each spawn lands
            // somewhere in that rectangle at z 0.
            float X = UnityEngine.Random.Range(Bounds[0].transform.position.x, Bounds[1].transform.position.x);
            float Y = UnityEngine.Random.Range(Bounds[2].transform.position.y, Bounds[3].transform.position.y);

            GameObject Enemys = Instantiate(Enemy, new Vector3(X, Y, 0), Quaternion.identity);
            Enemys.name = "Enemy";

            if(GameManager.Instance.isTeam)
            {
                if(i < 4)
                {
                    Enemys.name = "Team1";
                    Enemys.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[Team1ID];

                    // Each pie slice gets the PieCharCol entry with the same index as its team's
                    // sprite: child 1 for Team1, child 2 for Team2 and child 0 for the player's
                    // side.
                    PieChart.transform.GetChild(1).GetComponent<Image>().color = PieCharCol[Team1ID];

                    for(int j = 0; j < Enemys.transform.GetChild(1).transform.childCount; j++)
                    {
                        Enemys.transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().sprite = PlayerSprite[Team1ID];
                    }
   
                    Enemys.transform.localScale = new Vector3(Enemys.transform.localScale.x + 0.1f, Enemys.transform.localScale.y + 0.1f, 1);

                }
                else if(i < 8 && i > 3)
                {
                    Enemys.name = "Team2";
                    Enemys.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[Team2ID];
                    PieChart.transform.GetChild(2).GetComponent<Image>().color = PieCharCol[Team2ID];

                    for (int j = 0; j < Enemys.transform.GetChild(1).transform.childCount; j++)
                    {
                        Enemys.transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().sprite = PlayerSprite[Team2ID];
                    }

                    Enemys.transform.localScale = new Vector3(Enemys.transform.localScale.x + 0.1f, Enemys.transform.localScale.y + 0.1f, 1);
                }
                else
                {
                    Enemys.transform.GetChild(0).GetComponent<Image>().sprite = MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite;
                    PieChart.transform.GetChild(0).GetComponent<Image>().color = PieCharCol[GameManager.Instance.SkinId];
                    TeamColor.transform.GetChild(0).GetComponent<Image>().color = PieCharCol[GameManager.Instance.SkinId];
                    for (int j = 0; j < Enemys.transform.GetChild(1).transform.childCount; j++)
                    {
                        Enemys.transform.GetChild(1).transform.GetChild(j).GetComponent<Image>().sprite = MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite;
                    }
                    // DestroyObj treats an object named "Player" as the player only when it also
                    // has a Move component; otherwise it goes down the enemy respawn path.
                    Enemys.name = "Player";
                }

            }
            else
            {
                // In solo mode opponent i takes sprite i, so Ecount must not exceed
                // PlayerSprite.Length.
                Enemys.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[i];

                // An opponent that would look like the player is switched to the last sprite, or
                // to the second-to-last when SkinId is 26. For example, with SkinId 5, opponent 5
                // gets PlayerSprite[Length - 1].
                if (Enemys.transform.GetChild(0).GetComponent<Image>().sprite == MyPlayer.transform.GetChild(0).GetComponent<Image>().sprite)
                {
                    if (GameManager.Instance.SkinId == 26)
                    {
                            Enemys.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[PlayerSprite.Length - 2];
                    }
                    else
                    {
                        Enemys.transform.GetChild(0).GetComponent<Image>().sprite = PlayerSprite[PlayerSprite.Length-1];
                    }
                }
            }
            // After parenting under Penemy, the local scale is set back to 1.
            Enemys.transform.SetParent(Penemy.transform);
            Enemys.transform.localScale = new Vector3(1, 1, 1);

        }

        // With seven or more consecutive wins (ConWins, kept by Dead), the round starts under a
        // shield that SetShield removes after 5 seconds.
        if (PlayerPrefs.GetInt("ConWins") >= 7)
        {
            MyPlayer.transform.GetChild(3).gameObject.SetActive(true);
            GameManager.Instance.isShield = true;
            Invoke("SetShield", 5f);
        }

    }

    /// <summary>
    /// Invoked 1 second after ShowEndPopUp shows the loading overlay.
    /// </summary>
    public void HideLoading()
    {
        Loading.SetActive(false);
        // Behind the end popup the finished round stays stopped and its clock off.
        if (!EndPopUp.activeSelf)
        {
            GameManager.Instance.isStop = false;
            Timer.transform.GetChild(0).GetComponent<Timer>().StartTimer();
        }
    }

    public void PlayGame()
    {
        GameManager.Instance.isStop = false;
    }

    public void SetShield()
    {
        MyPlayer.transform.GetChild(3).gameObject.SetActive(false);
        GameManager.Instance.isShield = false;
    }

    /// <summary>
    /// The real player (named "Player" and holding Move) is frozen and sent to Resurrection; any
    /// other object is hidden and respawned by EnemyCreat.
    /// </summary>
    public void DestroyObj(GameObject Obj)
    {
        if(Obj.name == "Player" && Obj.GetComponent<Move>() != null)
        {
            // isShield stays true while the player is dead and until StopShield clears it, 3
            // seconds after the respawn.
            GameManager.Instance.isShield = true;

              Obj.GetComponent<SphereCollider>().enabled = false;
              Obj.transform.GetChild(0).GetComponent<Image>().enabled = false;
              Obj.transform.GetChild(1).gameObject.SetActive(false);
              Obj.GetComponent<Move>().IsStopDrag = true;
              Obj.GetComponent<Move>().enabled = false;
              // Closes any pause popup and clears isStop, so the round keeps running behind the
              // revive popup.
              onResumeClick();
              StartCoroutine(Resurrection(Obj));

        }
        else
        {
            // canDestroy is cleared before hiding so the enemy can't be taken again while it
            // waits; EnemyCreat or ResetEnemy sets it back.
            Obj.GetComponent<Enemy>().canDestroy = false;

            Obj.SetActive(false);

            if (!GameManager.Instance.isTeam)
            {
                score = Obj.GetComponent<Enemy>().Score;
            }

              StartCoroutine(EnemyCreat(Obj, score));
        }
       
    }


    public void WatchVid()
    {
        // Without network only the no-internet popup shows; otherwise a rewarded video is
        // requested after setting the two GameManager flags.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInterNet.SetActive(true);
        }
        else
        {
            GameManager.Instance.isFromGamePlay = true;
            GameManager.Instance.isGemsRew = false;
            DMAD.Instance.ShowRewardBasedVideo();
        }
    }

    public void HideNoInter()
    {
        NoInterNet.SetActive(false);
    }

    /// <summary>
    /// Three cases: team mode with the end popup showing doubles the gems, team mode without it
    /// revives the player, and solo mode pays the score popup's reward.
    /// </summary>
    public void GiveReward()
    {
        if (GameManager.Instance.isTeam)
        {
            if (EndPopUp.activeSelf)
            {
                GameManager.Instance.isSucssesful = true;
                EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
                // ShowEndPopUp already added Trophies to Gems, and this adds it once more. A score
                // of 12, for example, shows "+24" and raises Gems by 24 across both calls.
                int Trophies = Mathf.RoundToInt(GameManager.Instance.MyPlayerScore);
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+" + (Trophies + Trophies);
                Invoke("DestroyTrophies", 2f);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + Trophies);
                EndPopUp.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
            }
            else
            {
                // Revive after a video: close the popup, unpause and respawn through StartShield.
                RevivePopUp.SetActive(false);
                GameManager.Instance.isStop = false;
                StartShield(MyPlayer);
            }

        }
        else
        {
            GameManager.Instance.isSucssesful = true;
            ScorePopUp.transform.GetChild(9).gameObject.SetActive(false);
            int Trophies = Mathf.RoundToInt(GameManager.Instance.PlayerScore);
            CoinsAnim.SetActive(true);
            CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+" + (Trophies + Trophies);
            Invoke("DestroyTrophies", 2f);
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + Trophies);
            ScorePopUp.transform.GetChild(7).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();

   
        }
    }

    /// <summary>
    /// With a lifetime Revive count of 60, say, this round's first three deaths (count 0 to 2) get
    /// a free timed revive, deaths with count 3 or 4 need a video, and the next ends the round.
    /// Below 50 lifetime revives, every revive needs a video, up to VideoRespawanTime per round.
    /// </summary>
    IEnumerator Resurrection(GameObject Obj)
    {
        if (GameManager.Instance.isTeam)
        {
            if (PlayerPrefs.GetInt("Revive") < 50)
            {
                if (count < VideoRespawanTime)
                {
                    // With no network or no rewarded video ready, the round ends at once and the
                    // end popup shows child 6 in place of the video button (child 4).
                    if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
                    {
                        GameManager.Instance.isStop = true;
                        ShowEndPopUp();
                        EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
                        EndPopUp.transform.GetChild(6).gameObject.SetActive(true);
                        Dead();
                    }
                    else
                    {
                        RevivePopUp.SetActive(true);
                        RevivePopUp.GetComponent<ReviveTimer>().isVid = true;
                        RevivePopUp.GetComponent<ReviveTimer>().StartTimer();
                    }

                }
                else
                {
                    ShowEndPopUp();
                    Dead();
                }
            }
            else
            {
                if (count < 3)
                {
                    RevivePopUp.SetActive(true);
                    RevivePopUp.GetComponent<ReviveTimer>().isVid = false;
                    RevivePopUp.GetComponent<ReviveTimer>().StartTimer();

                    // The ReviveTimer counts down on the popup; after 5 seconds this coroutine
                    // respawns the player itself.
                    yield return new WaitForSeconds(5f);

                    StartShield(Obj);
                }
                else if (count < 5 && count >= 3)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
                    {
                        GameManager.Instance.isStop = true;
                        ShowEndPopUp();
                        EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
                        EndPopUp.transform.GetChild(6).gameObject.SetActive(true);
                        Dead();
                    }
                    else
                    {
                        RevivePopUp.SetActive(true);
                        RevivePopUp.GetComponent<ReviveTimer>().isVid = true;
                        RevivePopUp.GetComponent<ReviveTimer>().StartTimer();
                    }
                }
                else
                {
                    GameManager.Instance.isStop = true;
                    ShowEndPopUp();
                    Dead();
                }
            }
        }
        else
        {
            // In solo mode every death gets a timed revive, with no limit.
            RevivePopUp.SetActive(true);

            RevivePopUp.GetComponent<ReviveTimer>().StartTimer();

            yield return new WaitForSeconds(5f);

            StartShield(Obj);
        }
    }

    public void ShowEndPopUp()
    {
        RevivePopUp.SetActive(false);
        PieChart.SetActive(false);

        // Shows an interstitial, pauses through isStop and covers the screen with Loading for 1
        // second. EndPopUp is active by the time HideLoading runs, so the round stays stopped.
        DMAD.Instance.ShowInterstitial("2");

        GameManager.Instance.isStop = true;
        Loading.SetActive(true);
        Invoke("HideLoading", 1f);
        EndPopUp.SetActive(true);


        // Copies colour, rotation and fillAmount of every PieChart child except the last onto the
        // matching child of EndPopUp child 2.
        for(int i = 0; i < PieChart.transform.childCount-1; i++)
        {
            EndPopUp.transform.GetChild(2).transform.GetChild(i).GetComponent<Image>().color = PieChart.transform.GetChild(i).GetComponent<Image>().color;
            EndPopUp.transform.GetChild(2).transform.GetChild(i).GetComponent<Image>().transform.rotation = PieChart.transform.GetChild(i).GetComponent<Image>().transform.rotation;
            EndPopUp.transform.GetChild(2).transform.GetChild(i).GetComponent<Image>().fillAmount = PieChart.transform.GetChild(i).GetComponent<Image>().fillAmount;
        }

        // Once the lifetime Enemyeat count reaches 100, MyPlayerScore itself gets a 10% bonus, for
        // example 40 becomes 44.
        if(PlayerPrefs.GetInt("Enemyeat") >= 100)
        {
            GameManager.Instance.MyPlayerScore = GameManager.Instance.MyPlayerScore + ((GameManager.Instance.MyPlayerScore * 10) / 100);
        }


        // The video-doubling button (child 4) is offered only with network and a ready video;
        // otherwise child 6 is shown.
        if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
        {
            EndPopUp.transform.GetChild(4).gameObject.SetActive(false);
            EndPopUp.transform.GetChild(6).gameObject.SetActive(true);
        }
        else
        {
            EndPopUp.transform.GetChild(4).gameObject.SetActive(true);
            EndPopUp.transform.GetChild(6).gameObject.SetActive(false);

        }

        int Trophies = Mathf.RoundToInt(GameManager.Instance.MyPlayerScore);

        // The gem label shows the balance from before this round's Trophies are added on the next
        // lines.
        EndPopUp.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        EndPopUp.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = Trophies.ToString();

        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + Trophies);
        // The video button shows twice the Trophies, which GiveReward delivers by adding Trophies
        // a second time.
        EndPopUp.transform.GetChild(4).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = (Trophies * 2).ToString();

    }


    public void Dead()
    {

        // A round counts as won only when PlayerScore is strictly above both team scores, so a tie
        // resets the streak.
        if (GameManager.Instance.PlayerScore > GameManager.Instance.Team1Score && GameManager.Instance.PlayerScore > GameManager.Instance.Team2Score)
        {
            // Wins and ConWins are raised only after these checks, so a value of 2 means this is
            // the third win or the third win in a row. Each unlock stores a number in slot
            // SkinOpened{SkinIndex} and moves SkinIndex on. Starting from SkinIndex 0, this branch
            // writes 0 and the ConWins branch writes 1, and Store reads them back as unlocked
            // skins 0 and 1.
            if (PlayerPrefs.GetInt("Wins") == 2)
            {

                // Turning the bar off and on re-runs its enable, so it shows again even when it is
                // already active.
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
                PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), 0);
                PlayerPrefs.SetInt("SkinIndex", PlayerPrefs.GetInt("SkinIndex") + 1);

            }

            if (PlayerPrefs.GetInt("ConWins") == 2)
            {
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
                PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), 1);
                PlayerPrefs.SetInt("SkinIndex", PlayerPrefs.GetInt("SkinIndex") + 1);
            }

            PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins") + 1);
            PlayerPrefs.SetInt("ConWins", PlayerPrefs.GetInt("ConWins") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("ConWins", 0);
        }

        GameManager.Instance.isStop = true;
    }

    /// <summary>
    /// Respawns the player at a random playerpos under a 3-second shield and raises both the
    /// lifetime Revive count and the per-round count.
    /// </summary>
    public void StartShield(GameObject Obj)
    {
        PlayerPrefs.SetInt("Revive", PlayerPrefs.GetInt("Revive") + 1);
        int i = UnityEngine.Random.Range(0, playerpos.Length);
        Obj.transform.localPosition = playerpos[i].transform.localPosition;
        Obj.transform.GetChild(3).gameObject.SetActive(true);
        // The blink plays from frame 0 until StopShield switches child 0 back to RotateAnim.
        Obj.transform.GetChild(0).GetComponent<Animator>().Play("BlinkingAnimation", -1, 0f);

        if (GameManager.Instance.isGiant)
        {
            GameManager.Instance.isGiant = false;
        }

        count = count + 1;

        Obj.GetComponent<Move>().IsStopDrag = false;
        Obj.GetComponent<Move>().canDestroy = true;
        Obj.GetComponent<SphereCollider>().enabled = true;
        Obj.GetComponent<Move>().enabled = true;
        Obj.transform.GetChild(0).GetComponent<Image>().enabled = true;
        Obj.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        Obj.transform.GetChild(1).gameObject.SetActive(false);
        MyPlayer.transform.GetChild(0).GetComponent<StarCollision>().isSplit = false;

        // StopShield acts on MyPlayer rather than on the object passed in here.
        Invoke("StopShield", 3f);
    }

    public void StopShield()
    {
        MyPlayer.transform.GetChild(0).GetComponent<Animator>().Play("RotateAnim", -1, 0f);
        MyPlayer.transform.GetChild(3).gameObject.SetActive(false);
        GameManager.Instance.isShield = false;
    }

    /// <summary>
    /// After 3 seconds, moves the enemy to a random point in Bounds, clears its AI state and shows
    /// it again.
    /// </summary>
    IEnumerator EnemyCreat(GameObject Obj, float Score)
    {
        yield return new WaitForSeconds(3f);

        float X = UnityEngine.Random.Range(Bounds[0].transform.position.x, Bounds[1].transform.position.x);
        float Y = UnityEngine.Random.Range(Bounds[2].transform.position.y, Bounds[3].transform.position.y);
        Obj.GetComponent<SphereCollider>().enabled = true;
        Obj.GetComponent<Enemy>().isFromGiant = false;
        Obj.GetComponent<Enemy>().isAttack = false;
        Obj.GetComponent<Enemy>().isEscape = false;
        Obj.GetComponent<Enemy>().isWait = false;
        Obj.GetComponent<Enemy>().count = 0;

        // Non-bonus enemies get their visuals back and shield child 3, and canDestroy stays false
        // until ResetEnemy runs 1.5 seconds later. Bonus enemies take z from Bounds[0] and can be
        // destroyed at once.
        if (!Obj.GetComponent<Enemy>().isBonus)
        {

            Obj.transform.position = new Vector3(X, Y, 0);
            Obj.transform.GetChild(0).GetComponent<Image>().enabled = true;
            Obj.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            Obj.transform.GetChild(1).gameObject.SetActive(false);
            Obj.transform.GetChild(0).GetComponent<EnemyCollision>().isSplit = false;
            Obj.transform.GetChild(3).gameObject.SetActive(true);

        }
        else
        {
            Obj.transform.position = new Vector3(X, Y, Bounds[0].transform.position.z);
            Obj.GetComponent<Enemy>().canDestroy = true;
        }
        Obj.SetActive(true);
        if (!Obj.GetComponent<Enemy>().isBonus)
        {
            Obj.transform.GetChild(0).GetComponent<Animator>().Play("BlinkingAnimation", -1, 0f);
        }

        StartCoroutine(ResetEnemy(Obj));

    }
    /// <summary>
    /// Ends the 1.5-second protection of a respawned non-bonus enemy; bonus enemies are left as
    /// they are.
    /// </summary>
    IEnumerator ResetEnemy(GameObject Obj)
    {
        yield return new WaitForSeconds(1.5f);

        if (!Obj.GetComponent<Enemy>().isBonus)
        {
            Obj.transform.GetChild(0).GetComponent<Animator>().Play("RotateAnim", -1, 0f);
            Obj.transform.GetChild(3).gameObject.SetActive(false);
            Obj.GetComponent<Enemy>().canDestroy = true;

        }
        
    }

    public void onpauseClick()
    {

        pausePopUp.SetActive(true);
    }

    public void onResumeClick()
    {
        pausePopUp.SetActive(false);
        GameManager.Instance.isStop = false;
    }

    /// <summary>
    /// Leaves for scene 1 with isStop cleared and GameManager reset through ResestAll.
    /// </summary>
    public void onHomeClick()
    {
        Debug.Log(GameManager.Instance.isStop);
        GameManager.Instance.isStop = false;
        Debug.Log(GameManager.Instance.isStop);
        GameManager.Instance.ResestAll();
        SceneManager.LoadScene(1);
    }

 

    /// <summary>
    /// Without a video reward, the coin animation shows the single amount and GoToHome runs after 2
    /// seconds. After a reward (isSucssesful), GiveReward already played the animation, so the
    /// scene changes at once.
    /// </summary>
    public void onContinueClick()
    {
        if (!GameManager.Instance.isSucssesful)
        {
            if (GameManager.Instance.isTeam)
            {
                int Trophies = Mathf.RoundToInt(GameManager.Instance.MyPlayerScore);
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+" + Trophies;
                Invoke("GoToHome", 2f);
            }
            else
            {
                int Trophies = Mathf.RoundToInt(GameManager.Instance.PlayerScore);
                CoinsAnim.SetActive(true);
                CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+" + Trophies;
                Invoke("GoToHome", 2f);
            }


        }
        else
        {
            GameManager.Instance.isStop = false;
            Debug.Log(GameManager.Instance.isStop);
            GameManager.Instance.ResestAll();
            SceneManager.LoadScene(1);
        }

    }
    /// <summary>
    /// Refreshes the gem label for the active mode, then clears isStop, resets GameManager and
    /// loads scene 1.
    /// </summary>
    public void GoToHome()
    {
        CoinsAnim.SetActive(false);

        if (GameManager.Instance.isTeam)
        {
            EndPopUp.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();

        }
        else
        {
            ScorePopUp.transform.GetChild(7).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        }

        GameManager.Instance.isStop = false;
        Debug.Log(GameManager.Instance.isStop);
        GameManager.Instance.ResestAll();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Pausing AudioListener silences all audio. MusicOn and MusicOff below only mute the BgSound
    /// source.
    /// </summary>
    public void Soundoff()
    {
        SoundOffButton.SetActive(true);
        GameManager.Instance.isMute = true;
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

    public void Vidclose()
    {
        NoVideo.SetActive(false);
    }

    /// <summary>
    /// Hides the coin animation; GiveReward invokes this 2 seconds after showing it.
    /// </summary>
    void DestroyTrophies()
    {
        CoinsAnim.SetActive(false);
    }
}
