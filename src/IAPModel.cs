/*
 * Drives a shop panel. Its buttons start store purchases through IAPManager, and when IAPManager
 * reports a completed pack, GiveReward unlocks that pack's slots on screen and records the grants
 * in PlayerPrefs. The purchase and thumbnail buttons also switch which preview and action buttons
 * are visible. Unlocked galaxies and skins are kept as growing numbered lists in PlayerPrefs,
 * written by OpenGlaxy and OpenSkin. A GlaxIAP flag per pack number guards each pack's one-time
 * grants.
 */
using UnityEngine;
using UnityEngine.UI;
public class IAPModel : MonoBehaviour
{
    /// <summary>
    /// Slots by pack: 0–3 for pack 1, 4–7 for pack 2, 8–9 for pack 3, 10 for pack 4 and 11–14 for
    /// pack 6. Each slot used needs an Image and at least two children.
    /// </summary>
    public GameObject[] RewardProd;
    public GameObject Buttn;
    public GameObject AchievementBar;
    public Image Thumb;
    public Image Bonusbtn;
    public Image selectbtn;
    //Textss
    public Text Gems;
    public Text open;

    //IAP Functions
    public void CallBuy_RemoveAds()
    {
        Debug.Log("RemoveAds");
        IAPManager.Instance.BuyRemove_Ads();
    }
    public void CallBuy_Pack1(GameObject obj)
    {
        // The button object's name must be a plain integer, because it picks which child of Buttn
        // stays visible. Otherwise int.Parse throws a FormatException before the purchase starts.
        openBtn(int.Parse(obj.name));
        Debug.Log("Pack1");
        IAPManager.Instance.Buy_Pack1();
    }
    public void CallBuy_Pack2(GameObject obj)
    {
        openBtn(int.Parse(obj.name));
        Debug.Log("Pack2");
        IAPManager.Instance.Buy_Pack2();
    }
    public void CallBuy_Pack3(GameObject obj)
    {
        openBtn(int.Parse(obj.name));
        Debug.Log("Pack3");
        IAPManager.Instance.Buy_Pack3();
    }
    public void CallBuy_Pack4(GameObject obj)
    {
        openBtn(int.Parse(obj.name));
        Debug.Log("Pack4");
        IAPManager.Instance.Buy_Pack4();
    }
    public void CallBuy_Pack5(GameObject obj)
    {
        openBtn(int.Parse(obj.name));
        Debug.Log("Pack5");
        IAPManager.Instance.Buy_Pack5();
    }
    public void CallBuy_Pack6(GameObject obj)
    {
        openBtn(int.Parse(obj.name));
        Debug.Log("Pack6");
        IAPManager.Instance.Buy_Pack6();
    }
    public void callRestorePurchases()
    {
        Debug.Log("callRestorePurchases");
        IAPManager.Instance.RestorePurchases();
    }
    public void GiveReward()
    {
        // Turning the bar off and on again makes its disable and enable run again, even when it is
        // already showing from an earlier reward.
        AchievementBar.SetActive(false);
        AchievementBar.SetActive(true);
        AchievementBar.transform.GetChild(0).GetComponent<Text>().text = "ITEMS UNLOCKED";
        // The slot changes in each branch run on every call for that pack. The grants inside the
        // GlaxIAP check run only the first time on this device.
        if (GameManager.Instance.PackId == 1)
        {
            RewardProd[0].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[1].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[2].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[3].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[0].GetComponent<Image>().enabled = true;
            RewardProd[1].GetComponent<Image>().enabled = true;
            RewardProd[2].GetComponent<Image>().enabled = true;
            RewardProd[3].GetComponent<Image>().enabled = true;
            RewardProd[0].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[1].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[2].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[3].transform.GetChild(1).gameObject.SetActive(true);
            // GetInt returns 0 for a missing key, so a pack never granted passes. Setting the flag
            // at the end keeps a restored or repeated purchase from granting twice.
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0)
            {
                // open.text must hold an integer and rises by the number of items granted. Pack 1
                // adds 4, one for each of its two galaxies and two skins.
                open.text = (int.Parse(open.text) + 4).ToString();
                OpenGlaxy(8);
                OpenGlaxy(9);
                OpenSkin(19);
                OpenSkin(20);
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
        else if (GameManager.Instance.PackId == 2)
        {
            RewardProd[4].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[5].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[6].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[7].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[4].GetComponent<Image>().enabled = true;
            RewardProd[5].GetComponent<Image>().enabled = true;
            RewardProd[6].GetComponent<Image>().enabled = true;
            RewardProd[7].GetComponent<Image>().enabled = true;
            RewardProd[4].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[5].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[6].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[7].transform.GetChild(1).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0)
            {
                open.text = (int.Parse(open.text) + 4).ToString();
                OpenGlaxy(10);
                OpenSkin(21);
                OpenSkin(22);
                OpenSkin(23);
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
        else if (GameManager.Instance.PackId == 3)
        {
            RewardProd[8].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[9].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[8].GetComponent<Image>().enabled = true;
            RewardProd[9].GetComponent<Image>().enabled = true;
            RewardProd[8].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[9].transform.GetChild(1).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0)
            {
                open.text = (int.Parse(open.text) + 2).ToString();
                OpenGlaxy(11);
                OpenGlaxy(12);
                // Gems live in PlayerPrefs and the label is refreshed from the stored value, so
                // 120 stored becomes 620 here.
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 500);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
        else if (GameManager.Instance.PackId == 4)
        {
            RewardProd[10].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[10].GetComponent<Image>().enabled = true;
            RewardProd[10].transform.GetChild(1).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0)
            {
                open.text = (int.Parse(open.text) + 1).ToString();
                OpenGlaxy(13);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 2000);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
        else if (GameManager.Instance.PackId == 5)
        {
            // Pack 5 changes no slots; it only removes ads and adds 5000 gems, and both happen
            // once.
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0)
            {
                RemoveAd();
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 5000);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
        else if (GameManager.Instance.PackId == 6)
        {
            RewardProd[11].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[12].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[13].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[14].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[11].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[12].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[13].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[14].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[11].GetComponent<Image>().enabled = true;
            RewardProd[12].GetComponent<Image>().enabled = true;
            RewardProd[13].GetComponent<Image>().enabled = true;
            RewardProd[14].GetComponent<Image>().enabled = true;
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0)
            {
                open.text = (int.Parse(open.text) + 4).ToString();
                OpenGlaxy(14);
                OpenGlaxy(15);
                OpenSkin(24);
                OpenSkin(25);
                RemoveAd();
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1500);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
    }
    public void openBtn(int id)
    {
        // Hides the bonus and select buttons and shows Buttn with only child id active. An id
        // outside the child range leaves every child hidden.
        Bonusbtn.gameObject.SetActive(false);
        selectbtn.gameObject.SetActive(false);
        Buttn.SetActive(true);
        for (int i = 0; i < Buttn.transform.childCount; i++)
        {
            if (i == id)
            {
                Buttn.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Buttn.transform.GetChild(i).gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Has the same effect as the remove-ads purchase in IAPManager, and packs 5 and 6 use it as
    /// part of their grants.
    /// </summary>
    public void RemoveAd()
    {
        PlayerPrefs.SetInt("RemoveAd", 1);
        DMAD.Instance.isHideAds = true;
        DMAD.Instance.HideAllBanner();
    }
    public void OpenSkin(int id)
    {
        // Appends to a list stored as SkinOpened0, SkinOpened1 and so on, with SkinIndex as its
        // length. With SkinIndex at 2, OpenSkin(19) writes SkinOpened2 = 19 and sets SkinIndex to
        // 3. Repeating an id adds a second entry.
        PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), id);
        PlayerPrefs.SetInt("SkinIndex", PlayerPrefs.GetInt("SkinIndex") + 1);
    }
    public void OpenGlaxy(int id)
    {
        // Uses the same append scheme as OpenSkin, under the GlaxiOpened and GlaxiIndex keys.
        PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), id);
        PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
    }
    public void onBtnClick(GameObject btn)
    {
        Thumb.gameObject.SetActive(true);
        Bonusbtn.gameObject.SetActive(false);
        selectbtn.gameObject.SetActive(false);
        Buttn.SetActive(false);
        // When the button's first child is active, the sprite of that child's first child is shown
        // at double scale, and no id is stored.
        if (btn.transform.GetChild(0).gameObject.activeSelf)
        {
            Thumb.sprite = btn.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().sprite;
            Thumb.SetNativeSize();
            Thumb.transform.localScale = new Vector3(2f, 2f, 2f);
        }
        else
        {
            // Otherwise the second child's sprite is shown, and the button's VidClick sets the
            // scale and whether its id goes to GlaxyId or SkinId. Any other Reward value stores
            // nothing.
            Thumb.sprite = btn.transform.GetChild(1).GetComponent<Image>().sprite;
            Thumb.SetNativeSize();
            if (btn.GetComponent<VidClick>().Reward == "Glaxy")
            {
                Thumb.transform.localScale = new Vector3(1f, 1f, 1f);
                GameManager.Instance.GlaxyId = btn.GetComponent<VidClick>().id;
            }
            else if (btn.GetComponent<VidClick>().Reward == "Skin")
            {
                Thumb.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                GameManager.Instance.SkinId = btn.GetComponent<VidClick>().id;
            }
        }
    }
    /// <summary>
    /// Starts the purchase directly, with no openBtn call and no need for a numeric button name.
    /// </summary>
    public void CallBuy_SinglePack1()
    {
        IAPManager.Instance.Buy_Pack1();
    }

    public void CallBuy_SinglePack2()
    {
        IAPManager.Instance.Buy_Pack2();
    }

    public void CallBuy_SinglePack3()
    {
        IAPManager.Instance.Buy_Pack3();
    }

    public void CallBuy_SinglePack4()
    {
        IAPManager.Instance.Buy_Pack4();
    }

    public void CallBuy_SinglePack5()
    {
        IAPManager.Instance.Buy_Pack5();
    }

    public void CallBuy_SinglePack6()
    {
        IAPManager.Instance.Buy_Pack6();
    }
}
