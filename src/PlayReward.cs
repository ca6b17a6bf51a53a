/*
 * Handles a reward-button click. It hides the bonus and select buttons and shows Tumb with the
 * clicked button's sprite. If the button's first child is active, that child's nested sprite is
 * shown at scale 2. Otherwise the button's PlayRevClick decides: "Glaxy" or "Skin" stores its Id
 * in GameManager. The gem rewards "300", "400" and "1500" add gems when their PlayerPrefs
 * conditions hold and refresh the Gems text.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayReward : MonoBehaviour
{

    public Image Tumb;
    public Image Bonusbtn;
    public Image selectbtn;
    public GameObject[] GemsReward;
    public GameObject buttn;
    public Text Gems;
    public void onBtnClick(GameObject btn)
    {
        Tumb.gameObject.SetActive(true);
        Bonusbtn.gameObject.SetActive(false);
        selectbtn.gameObject.SetActive(false);
        buttn.SetActive(false);
        // btn must have a child 0, and in the other branch a child 1 with an Image and a
        // PlayRevClick component; otherwise these calls throw.
        if (btn.transform.GetChild(0).gameObject.activeSelf)
        {

            Tumb.sprite = btn.transform.GetChild(0).transform.GetChild(0).
                GetComponent<Image>().sprite;
            Tumb.SetNativeSize();
            Tumb.transform.localScale = new Vector3(2, 2, 2);
        }
        else
        {

            Tumb.sprite = btn.transform.GetChild(1).
                GetComponent<Image>().sprite;
            Tumb.SetNativeSize();

            // Matches Reward as an exact string. Any other value, including the gem rewards, gets
            // scale 1.5 and activates child 1.
            if (btn.GetComponent<PlayRevClick>().Reward == "Glaxy")
            {
                Tumb.transform.localScale = new Vector3(1, 1, 1);
                GameManager.Instance.GlaxyId = btn.GetComponent<PlayRevClick>().Id;
            }
            else if (btn.GetComponent<PlayRevClick>().Reward == "Skin") {

                Tumb.transform.localScale = new Vector3(0.25f, 0.25f, 1);
                GameManager.Instance.SkinId = btn.GetComponent<PlayRevClick>().Id;  
            }
                
            else
            {
                Tumb.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                btn.transform.GetChild(1).gameObject.SetActive(true);
            }

            // Uses the same ConWins and "Taken" keys as MainMenu.GiveReward, so the 300 gems are
            // paid by whichever runs first.
            if (btn.GetComponent<PlayRevClick>().Reward == "300") {
                if (PlayerPrefs.GetInt("ConWins") >= 4)
                {
                    if (PlayerPrefs.GetInt("Taken") == 0)
                    {
                        PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 300);
                        Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                        PlayerPrefs.SetInt("Taken", 1);
                    }
                    else {
                        Debug.Log("Already Taken");
                    }
                }
              
            }
            else if (btn.GetComponent<PlayRevClick>().Reward == "400")
            {
                // Has no once-only flag. Instead it resets Enemyeat to 0, so it pays again only
                // after Enemyeat climbs back to 49.
                if (PlayerPrefs.GetInt("Enemyeat") >= 49)
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 400);
                    Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                    PlayerPrefs.SetInt("Enemyeat", 0);
                }
            }
            else if (btn.GetComponent<PlayRevClick>().Reward == "1500")
            {
                // Shares the "FirstTime" flag with MainMenu.GiveReward, so the 1500 gems are paid
                // at most once across both.
                if (PlayerPrefs.GetInt("GlaxiIndex") >= 15 && PlayerPrefs.GetInt("FirstTime") == 0)
                {
                    PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1500);
                    Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                    PlayerPrefs.SetInt("FirstTime", 1);
                }
                
            }
        }
    }
    
}
