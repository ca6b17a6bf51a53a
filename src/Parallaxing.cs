using UnityEngine;

/// <summary>
/// Moves each background horizontally opposite to the camera's motion, scaled by its depth.
/// </summary>
public class Parallaxing : MonoBehaviour
{
    public Transform[] backgrounds;
    public float[] parallaxScales;               // The proportion of the camera's movement to move the background by.
    public float smoothing = 1f;                 // How smooth the parallax is going to be. Make sure to set this above 0.
    private Transform cam;                        // Reference to the main camera's transform.
    private Vector3 previousCamPos;
    // The position of the camera in the previous frame.

    // Called before Start().
    void Awake()
    {

        cam = Camera.main.transform;
    }

    void Start()
    {

        previousCamPos = cam.position;

        // Overwrites any inspector scales: scale equals negative z, so a layer at z = -2 moves 2
        // units per unit of camera movement, while z = 0 stays fixed.
        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }
    }
    void Update()
    {

        for (int i = 0; i < backgrounds.Length; i++)
        {

            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];

            float backgroundTargetPosX = backgrounds[i].position.x + parallax;

            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);

            // With smoothing at 0 the lerp factor is 0 and layers never move. Large
            // smoothing*deltaTime values, above 1, clamp to an instant jump.
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
        }


        previousCamPos = cam.position;
    }
}
