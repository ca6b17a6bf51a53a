/*
 * Each physics tick while a touch is held, it steps this object by Speed × deltaTime on x, y or
 * both. The direction comes from comparing the touch's world position with LastTarget, which is
 * reset to the object's own position at the end of each tick. The bounds are read every tick from
 * scene objects named Xmin, Xmax, YMin and YMax. Inside them movement goes in eight directions; at
 * an edge only a step back inward is taken. IsStopDrag or GameManager.isStop stops all movement.
 */
using UnityEngine;

public class Move : MonoBehaviour
{


    public float Speed;
    /// <summary>
    /// Holds the object's world position from the previous tick. It is the zero vector before the
    /// first touch.
    /// </summary>
    Vector3 LastTarget;
    public bool IsStopDrag = false;
    public bool canDestroy = false;
    float xMin;
    float Xmax;
    float Ymin;
    float Ymax;


    private void FixedUpdate()
    {


        // GetTouch(0) throws when there is no active touch, so nothing moves while no finger is
        // down.
        if (!IsStopDrag && GameManager.Instance.isStop == false && Input.touchCount > 0)
        {


            Touch touch = Input.GetTouch(0);

            // The near clip plane is used as depth, and z is then overwritten so the comparisons
            // below depend only on x and y.
            var pos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, Camera.main.nearClipPlane));
            pos.z = this.transform.position.z;

            // Found by name every tick. The names are case-sensitive, and a missing object makes
            // the access throw.
            Xmax = GameObject.Find("Xmax").transform.position.x;
            Ymax = GameObject.Find("YMax").transform.position.y;
            xMin = GameObject.Find("Xmin").transform.position.x;
            Ymin = GameObject.Find("YMin").transform.position.y;

            // The comparisons are strict, so an object sitting exactly on a bound takes the edge
            // branches instead.
            if (this.transform.position.x > xMin && this.transform.position.x < Xmax && (this.transform.position.y > Ymin && this.transform.position.y < Ymax))
            {




                // Example: Speed 2 and deltaTime 0.02 give a step of 0.04 on each axis, so a
                // diagonal step covers both axes. The comparison is in world space, but the step
                // is applied to localPosition.
                if (pos.x < LastTarget.x && pos.y < LastTarget.y)
                {

                    // The two-argument Vector3 constructor sets z to 0, so every step also puts
                    // local z at 0.
                    transform.localPosition =
                        new Vector3(transform.localPosition.x - Speed * Time.deltaTime, transform.localPosition.y - Speed * Time.deltaTime);
                }
                else if (pos.x < LastTarget.x && pos.y > LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x - Speed * Time.deltaTime, transform.localPosition.y + Speed * Time.deltaTime);
                }
                else if (pos.x < LastTarget.x && pos.y == LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x - Speed * Time.deltaTime, transform.localPosition.y);

                }

                else if (pos.x > LastTarget.x && pos.y == LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x + Speed * Time.deltaTime, transform.localPosition.y);
                }
                else if (pos.x > LastTarget.x && pos.y > LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x + Speed * Time.deltaTime, transform.localPosition.y + Speed * Time.deltaTime);
                }

                else if (pos.x > LastTarget.x && pos.y < LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x + Speed * Time.deltaTime, transform.localPosition.y - Speed * Time.deltaTime);
                }
                else if (pos.x == LastTarget.x && pos.y < LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x, transform.localPosition.y - Speed * Time.deltaTime);
                }

                else if (pos.x == LastTarget.x && pos.y > LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x, transform.localPosition.y + Speed * Time.deltaTime);
                }
                else if (pos.x == LastTarget.x && pos.y == LastTarget.y)
                {

                    transform.localPosition =
                        new Vector3(transform.localPosition.x, transform.localPosition.y);
                }
                 LastTarget = gameObject.transform.position;



            }

            else if (this.transform.position.y >= Ymax && pos.y < LastTarget.y)
            {

                transform.localPosition =
                        new Vector3(transform.localPosition.x, transform.localPosition.y - Speed * Time.deltaTime);


            }
            else if (this.transform.position.y <= Ymin && pos.y > LastTarget.y)
            {

                transform.localPosition =
                        new Vector3(transform.localPosition.x, transform.localPosition.y + Speed * Time.deltaTime);
            }
            else if (this.transform.position.x <= xMin && pos.x > LastTarget.x)
            {

                transform.localPosition =
                       new Vector3(transform.localPosition.x + Speed * Time.deltaTime, transform.localPosition.y);

            }
            else if (this.transform.position.x >= Xmax && pos.x < LastTarget.x)
            {

                transform.localPosition =
                      new Vector3(transform.localPosition.x - Speed * Time.deltaTime, transform.localPosition.y);

            }
            // Resetting to the object's own position means the next tick compares the touch point
            // against where the object now is.
            LastTarget = gameObject.transform.position;


        }
    }
}
