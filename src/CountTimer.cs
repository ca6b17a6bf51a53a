/*
 * Counts down from 15 minutes in a single instance that persists across scene loads and, on
 * reaching the end, unlocks one item the first time ever. Awake and the Instance property keep one
 * instance alive with DontDestroyOnLoad. Update drains a hundredths counter by frame time and
 * borrows from seconds, then minutes, as each runs out. When minutes drop below zero it freezes
 * the clock and calls timeComplete, which checks and sets the "First" preference so the unlock
 * runs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountTimer : MonoBehaviour
{
    private float minutes = 15f;
    private float seconds, hundredths;
    private bool stop;
    private static CountTimer instance = null;
    public GameObject AchievementBar;
    public static CountTimer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(CountTimer)) as CountTimer;
                if (instance && instance.gameObject)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }

            return instance;
        }

    }

    /// <summary>
    /// A later copy destroys its whole GameObject so only the first instance keeps counting.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != instance)
            {
                Destroy(this.gameObject);
            }
            else
            {
                instance = this;
                DontDestroyOnLoad(this);
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (stop)
        {
            return;
        }
        // hundredths refills to 100 and drops by deltaTime*100.
        if (hundredths <= 0)
        {
            // With seconds at 0 the clock borrows a minute; on the first frame 15:00 becomes
            // 14:59.
            if (seconds <= 0)
            {
                minutes--;
                seconds = 59f;
            }
            else if (seconds >= 0)
            {
                seconds--;
            }
            hundredths = 100f;
        }
        hundredths -= Time.deltaTime * 100;
        // Minutes only go negative when a borrow happens at 0:00, which is when the countdown
        // ends.
        if (minutes < 0)
        {
            stop = true;
            minutes = 0f;
            seconds = 0f;
            timeComplete();
        }
    }

    void timeComplete()
    {
        if (PlayerPrefs.GetInt("First") == 0)
        {
            AchievementBar.SetActive(false);
            // Deactivating before activating makes the bar go through activation again even if it
            // was already active.
            AchievementBar.SetActive(true);
            AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
            // GlaxiIndex chooses which item slot is marked opened, then advances so the next
            // unlock targets the following slot.
            PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), 1);
            PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
            PlayerPrefs.SetInt("First", 1);
        }
    }
}
