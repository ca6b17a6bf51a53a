/*
 * Moves an object in fixed steps while the mouse drags it, inside a box set by four scene objects
 * named Xmax, YMax, Xmin and YMin. OnMouseDown records the pointer offset and the starting
 * position. OnMouseDrag compares where the object would be if it followed the pointer with the
 * last position and nudges the local position by Speed on each axis in that direction, without
 * snapping to the pointer. No step is taken while IsStopDrag is set or GameManager.Instance.isStop
 * is true.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class DragObj : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public float Speed=2f;
    Vector3 LastTarget;
    public bool IsStopDrag;
    public bool canDestroy;
    /// <summary>
    /// World-space bounds read from marker objects; OnMouseDrag reads them again on every step, so
    /// moved markers take effect at once.
    /// </summary>
    float xMin, Xmax, Ymin, Ymax;
    public GameObject Extra;
    public GameObject PieChart;
    public GameObject LeaderBoard;

    void Start()
    {
        Xmax = GameObject.Find("Xmax").transform.position.x;
        Ymax = GameObject.Find("YMax").transform.position.y;
        xMin = GameObject.Find("Xmin").transform.position.x;
        Ymin = GameObject.Find("YMin").transform.position.y;
    }
    void OnMouseDown() {

        if (!IsStopDrag)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Adding this offset back during the drag measures the grabbed point rather than the
            // object's centre.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
            LastTarget = gameObject.transform.position;
        }
    }

	void OnMouseDrag() {
        Xmax = GameObject.Find("Xmax").transform.position.x;
        Ymax = GameObject.Find("YMax").transform.position.y;
        xMin = GameObject.Find("Xmin").transform.position.x;
        Ymin = GameObject.Find("YMin").transform.position.y;
        if (IsStopDrag|| GameManager.Instance.isStop)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        // Inside the box each sign combination of the x and y change picks a branch; a target left
        // of and above LastTarget moves by (-Speed, +Speed), whatever the distance.
        if (curPosition.x > xMin && curPosition.x < Xmax && curPosition.y > Ymin && curPosition.y < Ymax)
        {
            if (curPosition.x < LastTarget.x && curPosition.y < LastTarget.y)
            {
                // Steps change localPosition while bounds and LastTarget are in world space, so a
                // step's world size depends on the parent's transform.
                transform.localPosition = new Vector3(transform.localPosition.x - Speed, transform.localPosition.y - Speed);
            }
            else if (curPosition.x < LastTarget.x && curPosition.y > LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - Speed, transform.localPosition.y + Speed);
            }
            else if (curPosition.x < LastTarget.x && curPosition.y == LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - Speed, transform.localPosition.y);
            }
            else if (curPosition.x > LastTarget.x && curPosition.y == LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + Speed, transform.localPosition.y);
            }
            else if (curPosition.x > LastTarget.x && curPosition.y > LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + Speed, transform.localPosition.y + Speed);
            }
            else if (curPosition.x > LastTarget.x && curPosition.y < LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + Speed, transform.localPosition.y - Speed);
            }
            else if (curPosition.x == LastTarget.x && curPosition.y < LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Speed);
            }
            else if (curPosition.x == LastTarget.x && curPosition.y > LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Speed);
            }
            else if (curPosition.x == LastTarget.x && curPosition.y == LastTarget.y)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
            }

            // LastTarget follows the object, not the pointer, so the next comparison is against
            // where the object now sits.
            LastTarget = gameObject.transform.position;
        }
        else if (gameObject.transform.position.y > Ymax && curPosition.y < LastTarget.y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - Speed);
        }
        else if (gameObject.transform.position.y < Ymin && curPosition.y > LastTarget.y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Speed);
        }
        else if (gameObject.transform.position.x < xMin && curPosition.x > LastTarget.x)
        {
            transform.localPosition = new Vector3(transform.localPosition.x + Speed, transform.localPosition.y);
        }
        else if (gameObject.transform.position.x > Xmax && curPosition.x < LastTarget.x)
        {
            transform.localPosition = new Vector3(transform.localPosition.x - Speed, transform.localPosition.y);
        }
    }

}
