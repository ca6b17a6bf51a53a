using UnityEngine;

public class FirstLounch : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Shrinks to half size over one second; the Invoke then hides the parent.
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", .5f, "y", .5f, "time", 1f, "easetype", iTween.EaseType.linear));
        Invoke("Setfalse", 1f);
    }

    public void Setfalse()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
