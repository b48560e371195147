/*
 * Each frame this resets the heap's Y scale to its start value if the heap moved and its world Y
 * scale is under 80.0498. Its rigidbody takes part in physics only while the object tagged
 * ploughtruck is within 12 units and Wheelcol spins forward faster than 0.1 rpm.
 */
using UnityEngine;

public class SnowHeap : MonoBehaviour {
	
	private Vector3 currentPosition;
	private float startScaleY;
	public Transform snoweffects;
	private bool iScollided;
	public WheelCollider Wheelcol;
	private float t;

	void Start()
	{
		currentPosition = transform.position;
		startScaleY = transform.localScale.y;
		t = 0f;
	}

	void Update()
	{
		if ((transform.position - currentPosition).magnitude > 0.01f) {
			if(transform.lossyScale.y < 80.0498f){
				transform.localScale =  new Vector3(transform.localScale.x,startScaleY,transform.localScale.z);
				iScollided = true;
			}
		}
		// Stored every frame, so movement is measured frame to frame against the 0.01 threshold.
		currentPosition = transform.position;
		if (Vector3.Distance (transform.position, GameObject.FindGameObjectWithTag("ploughtruck").transform.position) < 12 && Wheelcol.rpm > 0.1f) 
		{
			rigidbody.isKinematic = false;
		} 
		else 
		{
			rigidbody.isKinematic = true;
		}
	
	}
}
