/*
 * Button handlers start store purchases through IAPManager's singleton, and GiveReward applies the
 * content of whichever pack GameManager.PackId names. The handlers for packs 1 to 4 also set
 * GameManager.isIAP2 before buying; packs 5 and 6 and remove-ads do not. GiveReward updates the
 * pack's RewardProd slots, then grants the content only if the PlayerPrefs flag "GlaxIAP" plus the
 * pack id is still 0, and sets that flag afterwards. OpenGlaxy and OpenSkin record unlocks as
 * append-only lists in PlayerPrefs, each with its own running index key.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPModel2 : MonoBehaviour {

    /// <summary>
    /// GiveReward uses slots 0-3 for pack 1, 4-7 for pack 2, 8-9 for pack 3, 10 for pack 4 and
    /// 11-14 for pack 6, so the array needs at least 15 entries. Each slot needs an Image and at
    /// least two children: child 0 is hidden and child 1 shown when the pack is granted.
    /// </summary>
    public GameObject[] RewardProd;
    /// <summary>
    /// open must hold an integer string, since GiveReward parses it and adds the number of galaxies
    /// and skins it unlocks; Gems mirrors the PlayerPrefs "Gems" total.
    /// </summary>
    public Text Gems, open;

    public void CallBuy_RemoveAds() {
        Debug.Log("RemoveAds");
        IAPManager.Instance.BuyRemove_Ads();
    }

    public void CallBuy_Pack1() {
        Debug.Log("Pack1");
        // The flag is set before the purchase call, so it is already true by the time IAPManager
        // handles this purchase.
        GameManager.Instance.isIAP2 = true;
        IAPManager.Instance.Buy_Pack1();
    }
    public void CallBuy_Pack2() {
        Debug.Log("Pack2");
        GameManager.Instance.isIAP2 = true;
        IAPManager.Instance.Buy_Pack2();
    }
    public void CallBuy_Pack3() {
        Debug.Log("Pack3");
        GameManager.Instance.isIAP2 = true;
        IAPManager.Instance.Buy_Pack3();
    }
    public void CallBuy_Pack4() {
        Debug.Log("Pack4");
        GameManager.Instance.isIAP2 = true;
        IAPManager.Instance.Buy_Pack4();
    }
    public void CallBuy_Pack5() {
        Debug.Log("Pack5");
        IAPManager.Instance.Buy_Pack5();
    }
    public void CallBuy_Pack6() {
        Debug.Log("Pack6");
        IAPManager.Instance.Buy_Pack6();
    }

    public void callRestorePurchases() {
        Debug.Log("callRestorePurchases");
        IAPManager.Instance.RestorePurchases();
    }

    /// <summary>
    /// Any PackId other than 1 through 6 matches no branch and changes nothing.
    /// </summary>
    public void GiveReward() {

        if (GameManager.Instance.PackId == 1) {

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

            // The slot updates above run on every call, but this flag stops a repeat call from
            // granting the same pack twice.
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0) {
                // The increment matches this pack's unlocks: two galaxies plus two skins gives 4.
                // If open.text is not an integer, int.Parse throws and the flag below is never
                // set.
                open.text = (int.Parse(open.text) + 4).ToString();
                OpenGlaxy(8);
                OpenGlaxy(9);
                OpenSkin(19);
                OpenSkin(20);
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        } else if (GameManager.Instance.PackId == 2) {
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
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0) {
                open.text = (int.Parse(open.text) + 4).ToString();
                OpenGlaxy(10);
                OpenSkin(21);
                OpenSkin(22);
                OpenSkin(23);
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        } else if (GameManager.Instance.PackId == 3) {
            RewardProd[8].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[9].transform.GetChild(0).gameObject.SetActive(false);

            RewardProd[8].GetComponent<Image>().enabled = true;
            RewardProd[9].GetComponent<Image>().enabled = true;
            RewardProd[8].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[9].transform.GetChild(1).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0) {
                // Two galaxies give +2; if open shows 5, it becomes 7.
                open.text = (int.Parse(open.text) + 2).ToString();
                OpenGlaxy(11);
                OpenGlaxy(12);
                // Adds to the stored total, so 120 gems become 620, and the label is refreshed
                // from the saved value.
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 500);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        } else if (GameManager.Instance.PackId == 4) {
            RewardProd[10].transform.GetChild(0).gameObject.SetActive(false);

            RewardProd[10].GetComponent<Image>().enabled = true;
            RewardProd[10].transform.GetChild(1).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0) {
                open.text = (int.Parse(open.text) + 1).ToString();
                OpenGlaxy(13);
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 2000);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        } else if (GameManager.Instance.PackId == 5) {
            // Pack 5 has no RewardProd slots; it only removes ads and adds 5000 gems.
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0) {
                RemoveAd();
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 5000);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        } else if (GameManager.Instance.PackId == 6) {
            RewardProd[11].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[12].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[13].transform.GetChild(0).gameObject.SetActive(false);
            RewardProd[14].transform.GetChild(0).gameObject.SetActive(false);

            // For this pack the child swap comes before the Image is enabled, unlike the other
            // branches; both end in the same state.
            RewardProd[11].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[12].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[13].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[14].transform.GetChild(1).gameObject.SetActive(true);
            RewardProd[11].GetComponent<Image>().enabled = true;
            RewardProd[12].GetComponent<Image>().enabled = true;
            RewardProd[13].GetComponent<Image>().enabled = true;
            RewardProd[14].GetComponent<Image>().enabled = true;
            if (PlayerPrefs.GetInt("GlaxIAP" + GameManager.Instance.PackId) == 0) {
                open.text = (int.Parse(open.text) + 4).ToString();
                OpenGlaxy(14);
                OpenGlaxy(15);
                OpenSkin(24);
                OpenSkin(25);
                // Pack 6 is the only one that combines unlocks, ad removal and gems.
                RemoveAd();
                PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1500);
                Gems.text = PlayerPrefs.GetInt("Gems").ToString();
                PlayerPrefs.SetInt("GlaxIAP" + GameManager.Instance.PackId, 1);
            }
        }
    }

    /// <summary>
    /// Saves the RemoveAd flag and hides banners now through DMAD's singleton.
    /// </summary>
    public void RemoveAd() {
        PlayerPrefs.SetInt("RemoveAd", 1);
        DMAD.Instance.HideAllBanner();
    }

    /// <summary>
    /// Appends id at the current SkinIndex and then advances the index. With SkinIndex 3, this
    /// writes SkinOpened3 = id and sets SkinIndex to 4. It does not check for duplicates.
    /// </summary>
    public void OpenSkin(int id) {
        PlayerPrefs.SetInt("SkinOpened" + PlayerPrefs.GetInt("SkinIndex"), id);
        PlayerPrefs.SetInt("SkinIndex", PlayerPrefs.GetInt("SkinIndex") + 1);
    }
    /// <summary>
    /// Same append pattern as OpenSkin, but with its own GlaxiOpened keys and GlaxiIndex counter.
    /// </summary>
    public void OpenGlaxy(int id) {
        PlayerPrefs.SetInt("GlaxiOpened" + PlayerPrefs.GetInt("GlaxiIndex"), id);
        PlayerPrefs.SetInt("GlaxiIndex", PlayerPrefs.GetInt("GlaxiIndex") + 1);
    }
}
