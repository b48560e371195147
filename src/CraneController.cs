/*
 * Runs a crane pick-and-drop sequence for the vehicle it is on. Each frame, a short downward ray
 * from the vehicle finds which parking zone it stands in. It then snaps the vehicle into a frozen
 * pose at the pick or drop marker and reveals the matching button. Clicks on those buttons start
 * animations whose timed Invoke callbacks reparent the load, release the vehicle and finally hand
 * driving to the trailer. The crane camera is shown only while rotateCam is set; the button
 * handlers set it and resetCam clears it.
 */
using UnityEngine;

public class CraneController : MonoBehaviour
{
    public Camera Hcamera;
    RaycastHit hit;
    bool isAnimated;
    public GameObject  load,liftButton,DrobButton;
    public GameObject parentObject;    
    GameObject carnePickPosition, carnedropPosition;
    public GameObject CraneCam, trailer,trailerBack;
    /// <summary>
    /// picked lets the lift button start the pick only once, and isAnimated and unloaded make each
    /// parking zone act only on its first detection.
    /// </summary>
    bool unloaded, picked, dropped, rotateCam;
    /// <summary>
    /// For spawning the objects to the respective truck
    /// </summary>
    public static bool lookAttruck;
    public GameObject pickParking, dropParking,DestinationParking;

	// Use this for initialization

	void Start ()
    {
        lookAttruck = false;
        isAnimated = unloaded = false;
        dropped = true;
        picked = false;
        rotateCam = false;
        // Both markers are looked up by name once here, so they must exist in the scene when Start
        // runs.
        carnePickPosition = GameObject.Find("carnePickPosition");
        carnedropPosition = GameObject.Find("carnedropPosition");
       
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (rotateCam)
        {
           CraneCam.gameObject.SetActive(true);
        }
        else
        {
            CraneCam.gameObject.SetActive(false);
        }
        
        Ray ray1 = Hcamera.ScreenPointToRay(Input.mousePosition);
        // A ray length of 11 limits detection to ground just under the vehicle; hit is reused
        // below for the click ray.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 11f))
        {
            Debug.DrawRay(transform.position, -Vector3.up, Color.red);
            if (hit.collider.gameObject.name == "loadParking" && !isAnimated)
            {
                isAnimated = true;
                pickParking.SetActive(false);
                dropParking.SetActive(true);
                // Freezing every position axis and rotation holds the vehicle at the marker until
                // kinematicFalse clears the constraints after the pick.
                rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                transform.localPosition = carnePickPosition.transform.localPosition;
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                liftButton.gameObject.SetActive(true);                
            }
            if (hit.collider.gameObject.name == "unloadParking" && !unloaded)
            {
                unloaded = true;
                rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                dropParking.SetActive(false);
                DestinationParking.SetActive(true);
                transform.localPosition = carnedropPosition.transform.localPosition;                
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                DrobButton.gameObject.SetActive(true);
                

            }
            
        }
        if (Physics.Raycast(ray1, out hit) && Input.GetMouseButtonDown(0))
        {
            Debug.Log(hit.collider.name); 
            if (hit.collider.gameObject.name == "LiftButton" && !picked )
            {
                rotateCam = true;
                picked = true;
                liftButton.gameObject.SetActive(false);
                dropped = false;
                
                animation.Play("pick");
                // The timings come from the clip length. For a 2.7 s pick clip, the load attaches
                // at 2.0 s, and the vehicle is released and the crane camera hidden at 2.7 s.
                Invoke("makeChild", animation["pick"].length / 1.35f);
                Invoke("kinematicFalse", animation["pick"].length);
                Invoke("resetCam", animation["pick"].length);
                             
                
            }
            if (hit.collider.name == "DropButton" )
            {
                rotateCam = true;
                DrobButton.SetActive(false);
                animation.Play("liftDown");
                        
                // destroyParent in turn schedules truckSet after the "close" clip, so the drop
                // finishes in two timed steps.
                Invoke("destroyParent", animation["liftDown"].length);
                // The crane camera stays on for thirteen liftDown lengths, e.g. 26 s for a 2 s
                // clip.
                Invoke("resetCam", animation["liftDown"].length * 13f);
            }
        }
    }

    void makeChild()
    {
        load.transform.SetParent(parentObject.transform);
                 // Once attached, the load sits at a fixed local offset under parentObject.
                 load.transform.localPosition = new Vector3 (0.02f, -3.35f, 0.52f);
    }

    void destroyParent()
    {
        load.transform.parent = null;
        // Adding a Rigidbody with mass 100 lets the released load fall under physics.
        load.gameObject.AddComponent<Rigidbody>();
        load.rigidbody.mass = 100;

        animation.Play("close");
        Invoke("truckSet", animation["close"].length);
        
    }

    void kinematicFalse()
    {
              rigidbody.constraints = RigidbodyConstraints.None;
    }

    void resetCam()
    {
        rotateCam = false;
    }
    
    void truckSet()
    {
        lookAttruck = true;
        // Removing this vehicle's CarController and Rotation and enabling the trailer's moves
        // driving to the trailer; CameraSwitch then picks the camera of whichever CarController is
        // enabled.
        Destroy(transform.GetComponent<CarController>());
        Destroy(transform.GetComponent<Rotation>());
        trailer.GetComponent<CarController>().enabled = true;
        trailer.GetComponent<Rotation>().enabled = true;
        
        trailerBack.rigidbody.isKinematic = false;
        
    }
}
