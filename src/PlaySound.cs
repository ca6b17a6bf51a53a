/*
 * Turns the object's AudioSource off and on again on each button click.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

    public void btnClick() {
        gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<AudioSource>().enabled = true;
    }
}
