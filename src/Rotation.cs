using UnityEngine;

/// <summary>
/// The on-screen steering wheel of the vehicle beside it: dragging the wheel object turns it and
/// adds the swept angle to CarController.totalRotation, within plus or minus 270 degrees, and sets
/// CarController.steer from it; let go, the wheel and steer return to the centre.
/// </summary>
public class Rotation : MonoBehaviour
{
    public float returnSpeed = 540f;    // degrees per second back to the centre
    CarController car;
    GameObject steeringWheel;
    Quaternion startRotation;
    bool dragging;
    float lastAngle;
    RaycastHit hit;

    void Start()
    {
        car = GetComponent<CarController>();
        steeringWheel = GameObject.Find("SteeringWheel");
        startRotation = steeringWheel.transform.localRotation;
    }

    void Update()
    {
        // The pointer is the mouse, or the touch nearest the wheel, so a finger on the gas does not steer.
        Vector3 centre = car.hcamera.WorldToScreenPoint(steeringWheel.transform.position);
        Vector3 pointer = Input.mousePosition;
        bool held = Input.GetMouseButton(0);
        for (int t = 0; t < Input.touchCount; t++)
        {
            Touch touch = Input.GetTouch(t);
            if (t == 0 || Vector3.Distance(touch.position, centre) < Vector3.Distance(pointer, centre))
            {
                pointer = touch.position;
                held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            }
        }
        float angle = Mathf.Atan2(pointer.y - centre.y, pointer.x - centre.x) * Mathf.Rad2Deg;
        if (!held)
            dragging = false;
        else if (!dragging && Physics.Raycast(car.hcamera.ScreenPointToRay(pointer), out hit) && hit.collider.gameObject == steeringWheel)
        {
            dragging = true;
            lastAngle = angle;
        }

        if (dragging)
        {
            // A clockwise drag lowers the screen angle and turns right.
            car.totalRotation = Mathf.Clamp(car.totalRotation - Mathf.DeltaAngle(lastAngle, angle), -270f, 270f);
            lastAngle = angle;
        }
        else
        {
            car.totalRotation = Mathf.MoveTowards(car.totalRotation, 0f, returnSpeed * Time.deltaTime);
        }
        steeringWheel.transform.localRotation = startRotation * Quaternion.Euler(0, 0, -car.totalRotation);
        car.steer = Mathf.Clamp(car.totalRotation / car.divider, -car.maxSteer, car.maxSteer);
    }
}
