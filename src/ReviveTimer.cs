/*
 * Drains the cooldown image's fill over waitTime seconds, then either hides this panel or shows
 * Close. Start and StartTimer set Close and child index 4 by the same rule. Outside team mode, or
 * when isVid is false, both are hidden. In team mode with isVid, child 4 shows only when online
 * and DMAD reports a rewarded video ready. Only StartTimer refills the image to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveTimer : MonoBehaviour
{
    public Image cooldown;
    public GameObject Close;
    public bool coolingDown = false;
    public float waitTime = 5.0f;
    public bool isVid;

    // Start is called before the first frame update
    void Start()
    {
        if(GameManager.Instance.isTeam == false)
        {
            Close.SetActive(false);
            // GetChild(4) needs at least five children; otherwise it throws.
            this.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        } else if(isVid == false)
        {
            Close.SetActive(false);
            this.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        } else if(Application.internetReachability == NetworkReachability.NotReachable || DMAD.Instance.isRewardedVideoReady() == false)
        {
            this.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        } else
        {
            this.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        }

        // Start does not reset the fill, so the first countdown begins from the image's current
        // fill amount.
        coolingDown = true;
    }

     public void StartTimer()
    {
        if (GameManager.Instance.isTeam == false)
        {
            Close.SetActive(false);
            this.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        }
        else if (isVid == false)
        {
            Close.SetActive(false);
            this.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable || DMAD.Instance.isRewardedVideoReady() == false)
        {
            this.gameObject.transform.GetChild(4).gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        }
        coolingDown = true;
        cooldown.fillAmount = 1f;

    }

    // Update is called once per frame
    void Update()
    {
        if (coolingDown == true)
        {
            // Example: waitTime 5 drains 0.2 of the fill per second, so a full image empties in 5
            // seconds. Image clamps fillAmount to the range 0 to 1, so it settles at exactly 0 and
            // the check below matches.
            cooldown.fillAmount -= 1 / waitTime * Time.deltaTime;

        }

        // Once the fill is 0, this block runs every frame until StartTimer refills the image. In
        // team mode with isVid the panel stays open with Close shown, and isStop is cleared each
        // of those frames.
        if (cooldown.fillAmount == 0f)
        {
            coolingDown = false;
            if (GameManager.Instance.isTeam)
            {
                if (isVid == false)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    Close.SetActive(true);
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
            GameManager.Instance.isStop = false;

        }
    }
}
