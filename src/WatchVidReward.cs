/*
 * Runs a grid of items that are unlocked by watching rewarded videos, keeping a view count per
 * item in PlayerPrefs under "vid" plus its index. Start marks items that are already unlocked.
 * onBtnClick previews the chosen item and records its index or reward id in GameManager.
 * onVidClick asks DMAD to play a video. GiveReward counts one view for the recorded index; once
 * the count reaches the item's total, it unlocks the item and adds its reward id to the
 * GlaxiOpened or SkinOpened list.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVidReward : MonoBehaviour
{

    public Image SelectBtn;
    public Image Tumb;
    public Image BonusBtn;
    public Text open;
    public GameObject NoInterNet;
    public GameObject buttn;
    public GameObject AchievementBar;
    // Use this for initialization
    void Start()
    {
        // Only the first seven children are checked, so the grid needs at least seven, each with a
        // VidClick.
        for (int i = 0; i < 7; i++)
        {
            // An item counts as unlocked once its stored count reaches total. Child 1 is its
            // unlocked look and child 0 its locked one.
            if (PlayerPrefs.GetInt("vid" + i) >= this.gameObject.transform.GetChild(i).GetComponent<VidClick>().total)
            {
                this.gameObject.transform.GetChild(i).GetComponent<Image>().enabled = true;
                this.gameObject.transform.GetChild(i).transform.GetChild(1).gameObject.SetActive(true);
                this.gameObject.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    public void onBtnClick(GameObject btn)
    {
        Tumb.gameObject.SetActive(true);
        BonusBtn.gameObject.SetActive(false);
        buttn.SetActive(false);
         // An active child 0 marks an item that is still locked.
         if (btn.transform.GetChild(0).gameObject.activeSelf)
        {
            Tumb.sprite = btn.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().sprite;
            Tumb.SetNativeSize();
            Tumb.transform.localScale = new Vector3(2f, 2f, 2f);
            // The button's name must parse as an int and equal its child index, because GiveReward
            // finds the item with GetChild(vid_Id) and the "vid" key uses that index.
            GameManager.Instance.vid_Id = int.Parse(btn.name);
            SelectBtn.gameObject.SetActive(true);
            // Shows the views still needed; for example, total 5 with 2 stored gives "3 Left".
            SelectBtn.transform.GetChild(0).GetComponent<Text>().text = (btn.GetComponent<VidClick>().total - PlayerPrefs.GetInt("vid" + btn.name)) + " Left";
        }
        else
        {
            Tumb.sprite = btn.transform.GetChild(1).GetComponent<Image>().sprite;
            Tumb.SetNativeSize();
            SelectBtn.gameObject.SetActive(false);
            // Any reward other than these two leaves the thumbnail scale and GameManager's ids as
            // the last selection set them.
            if (btn.GetComponent<VidClick>().Reward == "Glaxy")
            {
                Tumb.transform.localScale = new Vector3(1f, 1f, 1f);
                GameManager.Instance.GlaxyId = btn.GetComponent<VidClick>().id;
            }
            else if (btn.GetComponent<VidClick>().Reward == "Skin")
            {
                Tumb.transform.localScale = new Vector3(.25f, .25f, 1f);
                GameManager.Instance.SkinId = btn.GetComponent<VidClick>().id;
            }
        }
    }
    public void GiveReward()
    {
        SelectBtn.gameObject.SetActive(false);
        // Counts one view for the locked item last chosen in onBtnClick.
        PlayerPrefs.SetInt("vid" + GameManager.Instance.vid_Id, PlayerPrefs.GetInt("vid" + GameManager.Instance.vid_Id) + 1);
        // The count keeps rising past total, so this branch also runs on every later call. The
        // GlaxVidRew and SkinVidRew flags stop a reward id from being listed twice.
        if (PlayerPrefs.GetInt("vid" + GameManager.Instance.vid_Id) >= this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).GetComponent<VidClick>().total)
        {
            AchievementBar.SetActive(false);
            // Switching the bar off then on activates it again even when it is already showing.
            AchievementBar.SetActive(true);
            AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEM UNLOCKED";
            this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).GetComponent<Image>().enabled = true;
            this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).transform.GetChild(1).gameObject.SetActive(true);
            // open must hold an integer text, which goes up by one each time this branch runs.
            open.text = (int.Parse(open.text) + 1).ToString();
            if (this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).GetComponent<VidClick>().Reward == "Glaxy")
            {
                if (PlayerPrefs.GetInt("GlaxVidRew" + GameManager.Instance.vid_Id) == 0)
                {
                    // Writes RewId into the next GlaxiOpened slot and advances GlaxiIndex, then
                    // sets the per-item flag.
                    PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).GetComponent<VidClick>().RewId);
                    PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
                    PlayerPrefs.SetInt("GlaxVidRew" + GameManager.Instance.vid_Id, 1);

                }
            }
            else if (this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).GetComponent<VidClick>().Reward == "Skin")
            {
                if (PlayerPrefs.GetInt("SkinVidRew" + GameManager.Instance.vid_Id) == 0)
                {
                    PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), this.gameObject.transform.GetChild(GameManager.Instance.vid_Id).GetComponent<VidClick>().RewId);
                    PlayerPrefs.SetInt("SkinIndex", PlayerPrefs.GetInt("SkinIndex") + 1);
                    PlayerPrefs.SetInt("SkinVidRew" + GameManager.Instance.vid_Id, 1);
                }
            }
        }
    }

    public void onVidClick()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInterNet.SetActive(true);
        }
        else
        {
            // Both GameManager flags are cleared before the video is requested.
            GameManager.Instance.isFromGamePlay = false;
            GameManager.Instance.isGemsRew = false;
            DMAD.Instance.ShowRewardBasedVideo();
        }
    }
}
