/*
 * Drives a four-wheel vehicle from taps on named on-screen colliders. Each frame a ray from
 * hcamera through the pointer hits Race, Brake, rightsteering or leftsteering, which sets gas and
 * steering flags and changes the centre of mass. The flags then set motor and brake torque on all
 * four WheelColliders, spin the tyre meshes, and steer colliders 2 and 3 with their disk meshes.
 */
using UnityEngine;

public class wheels : MonoBehaviour {
	public Transform[] tyres;
	public Transform[] whels;
	public Transform[] fdisk;
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;

	private bool gas;
	private bool rightmove;
	private bool leftmove;
	public Camera hcamera;
	private Ray ray;
	private RaycastHit hit;
	
	void Start () 
	{
		gas = false;
		rigidbody.centerOfMass = new Vector3 (rigidbody.centerOfMass.x, -1.5f, rigidbody.centerOfMass.z);
		rigidbody.centerOfMass = Center_of_Mass;
	}

	void Update () 
	{

		ray = hcamera.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(ray, out hit)) 
		{

			// Only the frame of the press counts, and a hit on any other collider leaves the flags
			// as they were.
			if(Input.GetMouseButtonDown(0)) 
			{

				
				if(hit.collider.name=="Race") 
				{
					rigidbody.centerOfMass = Center_of_Mass;
					
					gas=true;
					rightmove=false;
					leftmove=false;
				}
				// Braking moves the centre of mass to Center_of_Mass_Break and cancels steering.
				if(hit.collider.name=="Brake") 
				{
					rigidbody.centerOfMass = Center_of_Mass_Break;
					
					gas=false;
					rightmove=false;
					leftmove=false;
				}
				
				
				if(hit.collider.name=="rightsteering") 
				{
					
					rightmove=true;
					leftmove=false;
				}
				
				if(hit.collider.name=="leftsteering") 
				{
					leftmove=true;
					rightmove=false;
				}
			}
		}
				
		// A release anywhere stops steering; gas stays on until Brake is pressed.
		if(Input.GetMouseButtonUp(0))
			
		{
			rightmove=false;
			leftmove=false;
		}
			
		// With gas off, including from Start, all four wheels get 50 brake torque and no motor
		// torque.
		if (gas) {
			print("motor torque is calling ");
			GetCollider(0).motorTorque=10;
			GetCollider(1).motorTorque=10;
			GetCollider(2).motorTorque=10;
			GetCollider(3).motorTorque=10;
			GetCollider(0).brakeTorque=0;
			GetCollider(1).brakeTorque=0;
			GetCollider(2).brakeTorque=0;
			GetCollider(3).brakeTorque=0;

			// Tyre meshes turn only while gas is on: at 60 rpm and a 0.02 s frame, each turns 60 ×
			// 15 × 0.02 = 18 degrees about X.
			tyres[0].Rotate (GetCollider (0).rpm * 15 * Time.deltaTime, 0, 0);
			tyres[1].Rotate (GetCollider (1).rpm * 15 * Time.deltaTime, 0, 0);
			tyres[2].Rotate (GetCollider (2).rpm * 15 * Time.deltaTime, 0, 0);
			tyres[3].Rotate (GetCollider (3).rpm * 15 * Time.deltaTime, 0, 0);
		} else {
			print("break torque is calling ");

			GetCollider(0).motorTorque=0;
			GetCollider(1).motorTorque=0;
			GetCollider(2).motorTorque=0;
			GetCollider(3).motorTorque=0;
			GetCollider(0).brakeTorque=50;
			GetCollider(1).brakeTorque=50;
			GetCollider(2).brakeTorque=50;
			GetCollider(3).brakeTorque=50;
		}
		if (leftmove) {
			// Left is −6 degrees and right is +6, on colliders 2 and 3 only.
			GetCollider(2).steerAngle=-6;
			GetCollider(3).steerAngle=-6;
			// The front disks are set to the steer angle, so they hold it and return to centre.
			fdisk[0].localRotation = Quaternion.Euler(0,GetCollider(2).steerAngle,0);
			fdisk[1].localRotation = Quaternion.Euler(0,GetCollider(3).steerAngle,0);
		} else if (rightmove) {
			GetCollider(2).steerAngle=6;
			GetCollider(3).steerAngle=6;
			fdisk[0].localRotation = Quaternion.Euler(0,GetCollider(2).steerAngle,0);
			fdisk[1].localRotation = Quaternion.Euler(0,GetCollider(3).steerAngle,0);
		} else {
			GetCollider(2).steerAngle=0;
			GetCollider(3).steerAngle=0;
			fdisk[0].localRotation = Quaternion.Euler(0,GetCollider(2).steerAngle,0);
			fdisk[1].localRotation = Quaternion.Euler(0,GetCollider(3).steerAngle,0);
		}

	}

	/// <summary>
	/// The lookup runs on each call, so whels needs entries 0 to 3, tyres needs four and fdisk
	/// needs two.
	/// </summary>
	WheelCollider GetCollider(int n) 
	{
			return whels[n].gameObject.GetComponent<WheelCollider> ();

	}
}
