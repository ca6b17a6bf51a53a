/*
 * Runs a 24-hour reward countdown that survives pauses and quits by saving a timestamp and the
 * remaining seconds to PlayerPrefs. On first launch the reward is ready at once; later launches
 * and some resumes call doOnResumeTaks, which subtracts the time spent away from the saved
 * remaining time. Update counts the timer down, shows hours and minutes, and at zero shows the
 * claim button. claimReward plays the coin animation and restarts the timer, and DestroyTrophies
 * adds Dailyreward_Amount to the "Gems" preference two seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class HourlyReward : MonoBehaviour
{
    public Text HourlyRewardTimerText;
    public GameObject claimRewardBtn;
    public GameObject DailyReward_NotReady;
    public GameObject TrophiesParticles_Parent;
    public GameObject CoinsAnim;
    public Text TrophiesParticle_Text;
    float timer;
    string minsString, secString, hourString;
    float min, sec, hours;
    public int Dailyreward_Amount;
    public Text Gems;
    public bool isRewardReady;
    bool isGamePaused;
    ulong applicationPauseTime;

    void Awake()
    {
        DontDestroyOnLoad(this);
        // Destroy takes effect at the end of the frame, so a duplicate still runs the rest of
        // Awake.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        // "NOTFIRSTTIME" separates the first launch, which has no saved "GameOff" timestamp to
        // read, from later ones.
        if (PlayerPrefs.GetInt("NOTFIRSTTIME") != 1)
        {
            Debug.Log("HEllo");
            PlayerPrefs.SetInt("NOTFIRSTTIME", 1);
            isRewardReady = true;
        }
        else
        {
            doOnResumeTaks();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        if (timer > 0)
        {
            // For timer 5430: hours 1, min 90-60=30, sec 30, shown as "01 : 30"; seconds are
            // computed but not displayed.
            hours = (int)(timer / 3600);
            min = (int)timer / 60 - (int)(hours * 60);
            sec = ((int)timer % 60);
            minsString = string.Empty + min;
            secString = string.Empty + sec;

            hourString = string.Empty + hours;

            if (sec < 10)
            {
                secString = "0" + secString;
            }
            if (min < 10)
            {
                minsString = "0" + minsString;
            }
            if (hours < 10)
            {
                hourString = "0" + hourString;
            }

            if (HourlyRewardTimerText)
            {
                HourlyRewardTimerText.GetComponent<Text>().text = hourString + " : " + minsString;
            }

        }
        else if (claimRewardBtn)
        {
            claimRewardBtn.SetActive(true);
            DailyReward_NotReady.SetActive(false);
           HourlyRewardTimerText.gameObject.GetComponent<Text>().enabled=false;
            isRewardReady = true;
        }
    }

    public void claimReward()
    {
        isRewardReady = false;
        HourlyRewardTimerText.gameObject.GetComponent<Text>().enabled = true;
        claimRewardBtn.SetActive(false);
        DailyReward_NotReady.SetActive(true);
        generateTrophies(Dailyreward_Amount);
        resetTimer();
    }

    void resetTimer()
    { timer = 24 * 3600; }

    void OnApplicationQuit()
    {
        print("Inside quit method");
        // DateTime ticks are 100-nanosecond units, kept as a string because PlayerPrefs has no
        // 64-bit integer type.
        applicationPauseTime = (ulong)System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("GameOff", applicationPauseTime.ToString());
        PlayerPrefs.SetInt("TimeLeftForHourlyReward", (int)timer);
        isGamePaused = true;
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            print("Inside quit method");
            applicationPauseTime = (ulong)System.DateTime.Now.Ticks;
            PlayerPrefs.SetString("GameOff", applicationPauseTime.ToString());
            PlayerPrefs.SetInt("TimeLeftForHourlyReward", (int)timer);
            isGamePaused = true;
        }
        else
        {
            print("Application Resumed");
            // Time away is applied only when "INAPPSLOCKED" is 1; otherwise the timer resumes from
            // its in-memory value.
            if (PlayerPrefs.GetInt("INAPPSLOCKED") == 1)
            {
                doOnResumeTaks();
            }
        }
    }

    void doOnResumeTaks()
    {
        applicationPauseTime = ulong.Parse(PlayerPrefs.GetString("GameOff"));
        isGamePaused = false;

        int timeLeft = PlayerPrefs.GetInt("TimeLeftForHourlyReward");

        ulong currentTime = (ulong)System.DateTime.Now.Ticks;
        ulong diff = (currentTime - applicationPauseTime);
        // Ticks divided by 10,000 give milliseconds, then by 1000 seconds; 90 s away with 100 s
        // left resumes at 10 s.
        ulong m_timeInMilliseconds = diff / TimeSpan.TicksPerMillisecond;
        float m_timeInSeconds = (float)m_timeInMilliseconds / 1000;

        print("Coming after seconds" + m_timeInSeconds);
        print("Time left for life fill in seconds: " + timeLeft);

        // When the time away covers what was left, the reward becomes ready on the next Update.
        if (m_timeInSeconds >= timeLeft)
        {
            timer = 0;
            m_timeInSeconds -= timeLeft;
        }
        else
        {
            timer = timeLeft - m_timeInSeconds;
            Debug.LogError("Timer will start from: " + timer);
        }
    }

    /// <summary>
    /// Shows the coin animation, and two seconds later credits the reward amount.
    /// </summary>
    public void generateTrophies(int maxGerms)
    {
        CoinsAnim.SetActive(true);
        // The label shows the amount passed in, while DestroyTrophies credits Dailyreward_Amount.
        CoinsAnim.transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "+" + maxGerms;
        Invoke("DestroyTrophies", 2f);
    }

    void DestroyTrophies()
    {
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + Dailyreward_Amount);
        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
        CoinsAnim.SetActive(false);
    }

   
}
