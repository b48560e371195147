using UnityEngine;

/// <summary>
/// Toggles the inside camera when this object is tapped, but only while a car is driven and the game
/// is neither over nor paused.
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
        if (Input.GetMouseButtonDown(0) && InsideCamera != null && Physics.Raycast(ray1, out hit) && hit.collider.gameObject == gameObject && !GameController.isGameover && !GameController.isPaused)
        {
            if (!inside)
            {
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
     /// Returns the camera inside the car whose CarController is enabled, or null when none is.
     /// </summary>
     public Camera CheckWhichCarIsEnabled()
     {
        CarController[] cars = FindObjectsOfType(typeof(CarController)) as CarController[];
        foreach (CarController car in cars)
            if (car.enabled)
                return car.GetComponentInChildren<Camera>();
         return null;
    }
}
