/*
 * Marks store galaxies and skins as unlocked from the unlock records kept in PlayerPrefs, and
 * hides the store on Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public GameObject[] Glaxies;
    public GameObject[] Skins;

    /// <summary>
    /// Item i counts as unlocked when any slot GlaxiOpened{j} or SkinOpened{j}, for j below
    /// GlaxiIndex or SkinIndex, holds i. For example, SkinIndex 2 with slots holding 0 and 1
    /// unlocks skins 0 and 1: image on, child 0 hidden, child 1 shown.
    /// </summary>
    void Awake()
    {
        for(int i = 0; i < Glaxies.Length; i++)
        {
            for(int j = 0; j < PlayerPrefs.GetInt("GlaxiIndex"); j++)
            {
                if(i == PlayerPrefs.GetInt("GlaxiOpened"+j))
                {
                    Glaxies[i].GetComponent<Image>().enabled = true;
                    Glaxies[i].transform.GetChild(0).gameObject.SetActive(false);
                    Glaxies[i].transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }

        for (int i = 0; i < Skins.Length; i++)
        {
            for (int j = 0; j < PlayerPrefs.GetInt("SkinIndex"); j++)
            {
                if (i == PlayerPrefs.GetInt("SkinOpened" + j))
                {
                    Skins[i].GetComponent<Image>().enabled = true;
                    Skins[i].transform.GetChild(0).gameObject.SetActive(false);
                    Skins[i].transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }
    }

    public void Close()
    {
        this.transform.gameObject.SetActive(false);
    }
}
