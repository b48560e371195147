using UnityEngine;

/// <summary>
/// Toggles the inside camera when this object is tapped, but only while the game is neither over
/// nor paused.
/// </summary>
public class CameraSwitch : MonoBehaviour
{
    public GameObject MainCamera;
    public Camera InsideCamera;
    public Camera hcamera;
    RaycastHit hit;
    bool inside;
    // Use this for initialization
    void Start()
    {
        InsideCamera = CheckWhichCarIsEnabled();
    }

    // Update is called once per frame
    void Update()
    { 
        // InsideCamera is refreshed every frame, so whatever was assigned in the inspector is
        // overwritten.
        InsideCamera = CheckWhichCarIsEnabled();
        Ray ray1 = hcamera.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray1, out hit) && hit.collider.gameObject == gameObject.transform.gameObject && !GameController.isGameover && !GameController.isPaused)
        {
            if (!inside)
            {
                // If CheckWhichCarIsEnabled returns null, this line throws on the first tap.
                InsideCamera.enabled = false;
                Debug.Log("enter");
                inside = true;
            }
            else
            {
                InsideCamera.enabled = true;
                inside = false;
            }
        }
     }
     /// <summary>
     /// This always returns null; the cars array is collected and never read.
     /// </summary>
     public Camera CheckWhichCarIsEnabled()
     {
        CarController[] cars = FindObjectsOfType(typeof(CarController)) as CarController[];
         return null;
    }
}
