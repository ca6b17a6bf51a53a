/*
 * Turns trigger contacts of the player's star into pickups and growth. Stars, smaller Eatable
 * enemies and bonuses each advance GameManager.Instance.Current toward Target and add to both
 * scores; reaching Target resets the counter, raises Target and enlarges MyPar through
 * InCreaseSize. SuperNova contacts toggle MyPar's Move.canDestroy on enter and exit, and a
 * team-mode Split contact swaps MyPar's first two children for 30 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;

public class StarCollision : MonoBehaviour
{
    public GameObject Star, PStar,MyPar, Bg, Shield;
    float r, g, b;
    public float GrowthRate, additionInGrowth, MaxSize,additionInGrowthAfterEatable;
   
    public Camera cam;
    public int MultipleFactor;
    float xMax, yMax, xMin, yMin, ZMax;
    public GameObject[] Bound;
    public bool isSplit;
    bool isCollided;
    GameObject MyStar = null;
    // Start is called before the first frame update
    void Start()
    {
        xMax = GameObject.Find("Xmax").transform.localPosition.x;
        yMax = GameObject.Find("YMax").transform.localPosition.y;
        xMin = GameObject.Find("Xmin").transform.localPosition.x;
        yMin = GameObject.Find("YMin").transform.localPosition.y;
        ZMax = GameObject.Find("Xmin").transform.localPosition.z;
    }
    private void OnTriggerEnter(Collider other)
    {
        // An active Shield skips TakeAction entirely, so SuperNova and Split contacts are ignored
        // too.
        if (!Shield.activeSelf)
        {
            TakeAction(other);
        }

    }

    public void TakeAction(Collider other)
    {
        // These flags block only the three scoring branches; the SuperNova and Split checks below
        // still run.
        if (!GameManager.Instance.isShield && !GameManager.Instance.isStop)
        {
            if (other.tag == "Star" && other.gameObject.GetComponent<Image>().enabled == true)
            {
                GameManager.Instance.Current++;
                // Growth step, e.g. Target 5 and MultipleFactor 3: the fifth pickup sets Current
                // to 0 and Target to 8, so the next growth needs eight pickups.
                if (GameManager.Instance.Current == GameManager.Instance.Target)
                {
                    GameManager.Instance.Current = 0;
                    GameManager.Instance.Target = GameManager.Instance.Target + MultipleFactor;
                    if (MyPar.transform.localScale.x < MaxSize)
                    {
                        // Stars pass false, so they grow by GrowthRate alone; enemies and bonuses
                        // also add additionInGrowthAfterEatable.
                        InCreaseSize(false);
                    }
                }
                // Score gain follows the current GrowthRate, which InCreaseSize keeps raising once
                // MyPar reaches scale 2.
                GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
                GameManager.Instance.MyPlayerScore = GameManager.Instance.MyPlayerScore + GrowthRate + 0.5f;
            }

            else if(other.tag =="Eatable")
            {
                // Eatable only if the enemy's parent is narrower than this object's parent, its
                // Enemy allows destruction, it is active and its parent is not MyPar by name.
                if (other.gameObject.transform.parent.gameObject.transform.localScale.x < gameObject.transform.parent.gameObject.transform.localScale.x && other.transform.parent.GetComponent<Enemy>().canDestroy && other.gameObject.activeSelf && other.gameObject.transform.parent.name != MyPar.name)
                {
                    // PlayerPrefs.GetInt yields 0 for a missing key, so the first eaten enemy
                    // stores 1.
                    PlayerPrefs.SetInt("Enemyeat", PlayerPrefs.GetInt("Enemyeat") + 1);
                    GameManager.Instance.Current++;
                    if (GameManager.Instance.Current == GameManager.Instance.Target)
                    {
                        GameManager.Instance.Current = 0;
                        GameManager.Instance.Target = GameManager.Instance.Target + MultipleFactor;
                        if (MyPar.transform.localScale.x < MaxSize)
                        {
                            InCreaseSize(true);
                        }
                    }
                    GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
                    GameManager.Instance.MyPlayerScore = GameManager.Instance.MyPlayerScore + GrowthRate + 0.5f;
                    // Both enemy colliders are turned off before DestroyObj gets the parent, so it
                    // raises no further contacts.
                    other.gameObject.GetComponent<BoxCollider>().enabled = false;
                    other.transform.gameObject.transform.parent.GetComponent<SphereCollider>().enabled = false;
                    GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject.transform.parent.gameObject);
                }
               
            }




            else if (other.tag == "Bonus" && other.gameObject.activeSelf)
            {
                GameManager.Instance.Current++;
                if (GameManager.Instance.Current == GameManager.Instance.Target)
                {
                    GameManager.Instance.Current = 0;
                    GameManager.Instance.Target = GameManager.Instance.Target + MultipleFactor;
                    if (MyPar.transform.localScale.x < MaxSize)
                    {
                        InCreaseSize(true);
                    }
                }
                GameManager.Instance.PlayerScore = GameManager.Instance.PlayerScore + GrowthRate + 0.5f;
                GameManager.Instance.MyPlayerScore = GameManager.Instance.MyPlayerScore + GrowthRate + 0.5f;
                GameObject.Find("Canvas").GetComponent<StartGame>().DestroyObj(other.transform.gameObject);

            }
        }
        // Checked outside the flag test so it applies even while isShield or isStop is set;
        // OnTriggerExit restores canDestroy.
        if (other.tag == "SuperNova" )
        {
            MyPar.GetComponent<Move>().canDestroy = false;
        }
        // isSplit blocks a second split until Rejoin runs 30 seconds later.
        if (GameManager.Instance.isTeam && other.tag == "Split" && isSplit == false)
        {
            MyPar.transform.GetChild(1).gameObject.SetActive(true);
            MyPar.transform.GetChild(0).GetComponent<Image>().enabled = false;
            isSplit = true;
            Invoke("Rejoin", 30f);
        }
    }
    public void Rejoin()
    {
        MyPar.transform.GetChild(1).gameObject.SetActive(false);
        MyPar.transform.GetChild(0).GetComponent<Image>().enabled = true;
        isSplit = false;
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "SuperNova")
        {
            MyPar.GetComponent<Move>().canDestroy = true;
        }
    }

     
  
    


    /// <summary>
    /// Adds GrowthRate to MyPar's x and y scale, plus additionInGrowthAfterEatable for enemies and
    /// bonuses. Example: scale 2, GrowthRate 0.1, additionInGrowth 0.05, extra 0.02, eatable:
    /// GrowthRate becomes 0.15 for good and scale becomes 2.17.
    /// </summary>
    public void InCreaseSize(bool isEatable)
    {
        if (MyPar.transform.localScale.x>= 2f)
        {
            GrowthRate = GrowthRate + additionInGrowth;

        }
        if (isEatable)
        {
            MyPar.transform.localScale = new Vector3(MyPar.transform.localScale.x + GrowthRate + additionInGrowthAfterEatable, MyPar.transform.localScale.y + GrowthRate + additionInGrowthAfterEatable, 1f);


        }

        else {
            MyPar.transform.localScale = new Vector3(MyPar.transform.localScale.x + GrowthRate, MyPar.transform.localScale.y + GrowthRate, 1f);
        }
      
        // Each growth also enlarges the background by 0.01 per axis and widens the camera's field
        // of view by 0.01 degrees.
        Bg.transform.localScale = new Vector3(Bg.transform.localScale.x + 0.01f, Bg.transform.localScale.y + 0.01f, 0f);
        cam.GetComponent<Camera>().fieldOfView = cam.GetComponent<Camera>().fieldOfView + 0.01f;
           
      
    }
}
