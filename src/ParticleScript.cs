using UnityEngine;
using System.Collections;

public class ParticleScript : MonoBehaviour
{
    int id, id2;
    int prev, prev2;
    void Start()
    {
        id = Random.Range(0, gameObject.transform.childCount);
        id2 = Random.Range(0, gameObject.transform.childCount);
        prev = id;
        prev2 = id2;
        StartCoroutine(startAnim());
    }

    IEnumerator startAnim()
    {
        transform.GetChild(prev).gameObject.SetActive(false);
        transform.GetChild(prev2).gameObject.SetActive(false);

        // Redraws until id differs from id2 and, with more than two children, id from prev and id2
        // from prev2, and rejects a swapped pair. With fewer than two children this loop never
        // ends.
        while (id == id2 || transform.childCount > 2 && (id == prev || (id == prev2 && id2 == prev || id2 == prev2)))
        {
            id = Random.Range(0, transform.childCount);
            id2 = Random.Range(0, transform.childCount);
        }
        transform.GetChild(id).gameObject.SetActive(true);
        transform.GetChild(id2).gameObject.SetActive(true);
        prev = id;
        prev2 = id2;
        // A new pair lights up every two seconds.
        yield return new WaitForSeconds(2f);
        StartCoroutine(startAnim());
    }
}
