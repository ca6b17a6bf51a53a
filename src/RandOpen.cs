/*
 * Activates one random child on start; Random.Range excludes childCount, so the index stays valid.
 */
using UnityEngine;
using UnityEngine.UI;
public class RandOpen : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        int index=Random.Range(0,gameObject.transform.childCount);
        gameObject.transform.GetChild(index).gameObject.SetActive(true);
	}
	
}
