/*
 * Ends the level when this object stands over the destination. A downward ray of up to 5000 units
 * that hits "destinationParking" freezes the truck, sets the shared game-over flag and asks the
 * UiCamera's GameController for message 2.
 */
using UnityEngine;

public class Destination : MonoBehaviour
{
    public Camera Hcamera;
    RaycastHit hit;
    public GameObject truck;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Ray ray1 = Hcamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 5000f))
        {
            Debug.DrawRay(transform.position, -Vector3.up, Color.red);
            if (hit.collider.gameObject.name == "destinationParking"  && !GameController.isGameover)
            {
                truck.gameObject.rigidbody.isKinematic = true;
                GameController.isGameover = true;
                GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);
            }
        }
    }

}
