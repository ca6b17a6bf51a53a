/*
 * Builds a live leaderboard ranked by size from the children of the Enemy parent plus the local
 * player, and writes it into this object's child rows. Start schedules CreateLists, which collects
 * one entry per Enemy child. ScoreSortList orders the entries, and SetScoreValues fills the rows
 * and gives the player's rank to Timer. UpdateList then schedules CreateLists again, so the board
 * rebuilds every 0.2 seconds while this component runs. The player's entry is found by comparing
 * names with the stored "Name" preference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HallOfFame : MonoBehaviour
{

    private List<LeaderBoardData> ScoreData = new List<LeaderBoardData>();
    public string[] Names;

    private List<LeaderBoardData> ScoreSortedData = new List<LeaderBoardData>();
    private bool Scoreadded;
    private int ScoreCount;
    private LeaderBoardData Score;
    public GameObject GEnd;
    public GameObject Enemy; // Parent
    public GameObject Timer;
    public GameObject MyPlayer;

    void Start()
    {
        // Deferred with Invoke rather than called directly, so the first build runs after this
        // Start instead of inside it.
        Invoke("CreateLists", 0.01f);
    }

    public void CreateLists()
    {

        ScoreData.Clear();

        for (int i = 0; i < Enemy.transform.childCount; i++) // Enemy Parent
        {
            Score = new LeaderBoardData();

            // Child index 5 is not read as an enemy. Its slot takes the player's name,
            // GameManager's PlayerScore and the player's scale, so the entry count still equals
            // Enemy's child count.
            if (i == 5)
            {
                Score.Name = PlayerPrefs.GetString("Name");
                Score.Score = GameManager.Instance.PlayerScore;
                Score.Size = MyPlayer.transform.localScale.x;
            }
            else
            {
                // Names is indexed by child position, so it needs an entry for every child index
                // read here.
                Score.Name = Names[i];
                Score.Score = Enemy.transform.GetChild(i).GetComponent<Enemy>().Score;
                Score.Size = Enemy.transform.GetChild(i).transform.localScale.x;
            }

            ScoreData.Add(Score);
        }

        ScoreSortList();
    }
    public void ScoreSortList()
    {
        ScoreSortedData.Clear();

        for (int i = 0; i < ScoreData.Count; i++)
        {
            Scoreadded = false;

            // Insertion sort, largest Size first. Each entry goes before the first sorted entry it
            // is strictly larger than, otherwise at the end, so ties keep their collection order.
            // Sizes 2, 5, 3 give [2], then [5, 2], then [5, 3, 2].
            for (int j = 0; j < ScoreSortedData.Count; j++)
            {
                if (ScoreData[i].Size.CompareTo(ScoreSortedData[j].Size) > 0)
                {
                    ScoreSortedData.Insert(j, ScoreData[i]);
                    Scoreadded = true;
                    break;
                }

            }

            if (!Scoreadded)
            {
                ScoreSortedData.Add(ScoreData[i]);
            }

        }
        ScoreCount = ScoreSortedData.Count;
        SetScoreValues();
    }

    public void SetScoreValues()
    {
        for (int i = 0; i < ScoreSortedData.Count; i++)
        {
            // Only the first childCount-1 entries get a row of their own. A lower entry is shown
            // only if it is the player, and then in child 5.
            if (i < gameObject.transform.childCount - 1)
            {

                if (ScoreSortedData[i].Name == PlayerPrefs.GetString("Name"))
                {
                    gameObject.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString() + ".";

                    // Rank is 1-based, so Timer gets the player's position again on every refresh.
                    Timer.GetComponent<Timer>().Pos = i + 1;

                    gameObject.transform.GetChild(i).transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("Name");

                    gameObject.transform.GetChild(i).transform.GetChild(2).GetComponent<Text>().text = (ScoreSortedData[i].Score).ToString();

                    // The player ranks within the shown rows, so the separate row at child 5 and
                    // GEnd are hidden.
                    gameObject.transform.GetChild(5).gameObject.SetActive(false);
                    GEnd.SetActive(false);
                }
                else
                {
                    gameObject.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString() + ".";

                    gameObject.transform.GetChild(i).transform.GetChild(1).GetComponent<Text>().text = ScoreSortedData[i].Name;

                    gameObject.transform.GetChild(i).transform.GetChild(2).GetComponent<Text>().text = (ScoreSortedData[i].Score).ToString();
                }
            }
            else
            {
                // The player ranks below the shown rows, so its rank, name and score go into child
                // 5, which is shown together with GEnd. Other entries past the rows are not
                // displayed.
                if (ScoreSortedData[i].Name == PlayerPrefs.GetString("Name"))
                {
                    GEnd.SetActive(true);
                    gameObject.transform.GetChild(5).gameObject.SetActive(true);
                    gameObject.transform.GetChild(5).transform.GetChild(0).GetComponent<Text>().text =
                        (i + 1).ToString() + ".";
                    Timer.GetComponent<Timer>().Pos = i + 1;
                    gameObject.transform.GetChild(5).transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetString("Name");
                    gameObject.transform.GetChild(5).transform.GetChild(2).GetComponent<Text>().text = (ScoreSortedData[i].Score).ToString();
                }
            }
        }

        UpdateList();
    }
    void UpdateList()
    {
        // Each pass schedules the next pass 0.2 seconds later, which keeps the board refreshing.
        Invoke("CreateLists", 0.2f);
    }


}
