/*
 * Counts a round down one second at a time and, when time runs out, ends the round. Ending the
 * round stops play through GameManager and shows a loading panel for one second while an
 * interstitial is requested. It also updates win and streak counts in PlayerPrefs and unlocks
 * skins, then fills the result board with random scores. Finally it adds the player's score to
 * Gems. A countdown chain ends once GameManager's isStop is set, and StartTimer begins a new one.
 * Pos, the player's finishing place, must be set before time runs out so the player's row can be
 * chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour
{
    public Text timer;
    public int Pos;
    public int Seconds;
    bool stop = false;
    public GameObject hallOfFame;
    public GameObject Score;
    public GameObject RevivePopUp;
    public GameObject LeftTime;
    public GameObject Loading;
    public GameObject AchievementBar;
    int count = 0;
    int Pscore;
    int StScore;
    float fscore;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(TimeCount());

    }

    /// <summary>
    /// Each tick checks isStop once, then waits a second, decrements Seconds and starts a fresh
    /// copy of itself. So if isStop is set during the wait, that one decrement still happens.
    /// </summary>
    IEnumerator TimeCount()
    {
        if (!GameManager.Instance.isStop)
        {
            // Seconds at or below zero ends the round on this tick with no wait, so a Start with
            // Seconds already 0 ends it at once.
            if (Seconds <= 0)
            {
                timeComplete();
            }
            else
            {
                if (Seconds == 10)
                {
                    // LeftTime appears with ten seconds left, and nothing in this class hides it
                    // again.
                    LeftTime.SetActive(true);
                }
                yield return new WaitForSeconds(1);
                Seconds--;
                timer.text = Seconds.ToString();
                StartCoroutine(TimeCount());
            }
        }
    }

    public void HideLoading()
    {
        Loading.SetActive(false);
    }
    void timeComplete()
    {
        // Setting isStop first makes any running countdown chain end at its next tick.
        GameManager.Instance.isStop = true;
        Loading.SetActive(true);
        DMAD.Instance.ShowInterstitial("2");
        Invoke("HideLoading", 1);

        if (Pos == 1)
        {
            // Wins and ConWins are read before they are incremented below. So a value of 2 means
            // this is the third first-place finish, or the third in a row for ConWins.
            if (PlayerPrefs.GetInt("Wins") == 2)
            {
                // Switching the bar off then on activates it again even when it is already
                // showing.
                AchievementBar.SetActive(false);
                AchievementBar.SetActive(true);
                AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
                // Each unlock writes a skin id into the next SkinOpened slot and advances
                // SkinIndex. When both counters are 2 in one round, two slots are filled, with ids
                // 0 and then 1.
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
            // Any finish other than first resets the consecutive-win streak.
            PlayerPrefs.SetInt("ConWins", 0);
        }

        // Each board row reads its number and name from children 0 and 1. A row above index
        // 5 keeps the last value drawn.
        for (int i = 0; i < hallOfFame.transform.childCount; i++)
        {
            hallOfFame.transform.GetChild(i).gameObject.SetActive(true);

            string rank = hallOfFame.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text;
            string playerName = hallOfFame.transform.GetChild(i).transform.GetChild(1).GetComponent<Text>().text;
            if (i == 0)
            {
                    // Integer Random.Range excludes its upper bound, so row 0 gets 300 to 349, and
                    // the ranges fall row by row.
                    fscore = UnityEngine.Random.Range(300, 350);
            }
            if (i == 1)
            {
                fscore = UnityEngine.Random.Range(250, 300);
            }
            if (i == 2)
            {
                fscore = UnityEngine.Random.Range(225, 250);
            }
            if (i == 3)
            {
                fscore = UnityEngine.Random.Range(200, 225);
            }
            if (i == 4)
            {
                fscore = UnityEngine.Random.Range(150, 200);
            }
            if (i == 5)
            {
                fscore = UnityEngine.Random.Range(80, 110);
            }
            // The player's row is the one at its rank, Pos (row 5 is sixth place). A row hidden
            // earlier keeps the player's name, so the name text alone could mark two rows.
            if (i == Pos - 1)
            {
                // Only the player's row gets its marker and stores its score. If Pos matches no
                // row, PlayerScore keeps whatever value GameManager already held.
                Score.transform.GetChild(i).transform.GetChild(3).gameObject.SetActive(true);
                GameManager.Instance.PlayerScore = fscore;

            }
            // Score's child i mirrors board row i, so Score needs a row at every board index.
            Score.transform.GetChild(i).transform.GetChild(1).GetComponent<Text>().text = rank + " " + playerName;
            int score = Mathf.RoundToInt(fscore);
            Score.transform.GetChild(i).transform.GetChild(2).GetComponent<Text>().text = score.ToString();
        }
        StScore = Mathf.RoundToInt(GameManager.Instance.PlayerScore);

        // Child 9 is shown only when the network is reachable and a rewarded video is ready;
        // otherwise child 10 is shown. Exactly one of the two is active.
        if (Application.internetReachability == NetworkReachability.NotReachable || !DMAD.Instance.isRewardedVideoReady())
        {
            Score.SetActive(true);
            Score.transform.GetChild(9).gameObject.SetActive(false);
            Score.transform.GetChild(10).gameObject.SetActive(true);
        }
        else
        {
            Score.SetActive(true);
            Score.transform.GetChild(9).gameObject.SetActive(true);
            Score.transform.GetChild(10).gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Enemyeat") >= 100)
        {
            // Adds 10 percent using integer division, so 225 becomes 225 + 2250/100 = 247.
            StScore = StScore + ((StScore * 10) / 100);
        }

        // Child 9 shows double the score, for example 494 for 247, while only StScore itself is
        // added to Gems below.
        Score.transform.GetChild(9).transform.GetChild(1).GetComponent<Text>().text = (StScore * 2).ToString();
        // The Gems label shows the balance before this round's score is added.
        Score.transform.GetChild(7).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Gems").ToString();
        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + (StScore));
        hallOfFame.SetActive(false);
        RevivePopUp.SetActive(false);
    }

    /// <summary>
    /// Starts a new countdown chain from the current Seconds. isStop is not cleared here, so the
    /// chain ends at once if it is still set.
    /// </summary>
    public void StartTimer()
    {
        StartCoroutine(TimeCount());
    }
}
