/*
 * Spins the object around its z axis with looping linear iTween RotateBy tweens that last Speed
 * seconds per cycle, started at Start when isRotat is set or later through the public calls.
 */
using UnityEngine;

public class Rotate360 : MonoBehaviour
{
    public float Speed;
    public bool isRotat;
    public bool isRev;
    /// <summary>
    /// Set to 1 by StartRotation and cleared by StopRotation, so repeated StartRotation calls add
    /// no second tween.
    /// </summary>
    int count;
    void Start()
    {
        if (isRotat)
        {
            if (isRev)
            {
                RevStartAnim();
            }
            else
            {
                StartAnim();
            }
        }
        
    }
    public void StartAnim()
    {
        iTween.RotateBy(gameObject, iTween.Hash("z", -10f, "time", Speed, "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.loop));
 
    }
    public void RevStartAnim()
    {
        // Same tween as StartAnim but with positive z, so it turns the other way.
        iTween.RotateBy(gameObject, iTween.Hash("z", 10f, "time", Speed, "easetype", iTween.EaseType.linear,
          "looptype", iTween.LoopType.loop));
    }
    public void StartRotation()
    {
        if (count==0)
        {
            StartAnim();
            count = 1;
        }
       
    }
    public void StartRevRotation()
    {
        RevStartAnim();
    }
    /// <summary>
    /// Stops every RotateBy tween on this object and snaps it back to zero rotation, so the next
    /// StartRotation starts again.
    /// </summary>
    public void StopRotation()
    {
        iTween.Stop(gameObject, "RotateBy");
        gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        count = 0;
       
    }
}
