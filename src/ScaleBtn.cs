using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; the DOTween and UI imports go unused here.
/// </summary>
public class ScaleBtn : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
