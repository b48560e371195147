/*
 * Each frame casts a ray down up to 30 units; hitting loaderParking hides it, freezes this
 * Rigidbody, shows animationBtn and disables loadlifter's BoxCollider.
 */
using UnityEngine;

public class loaderDetection : MonoBehaviour
{
	//Unityのエディタ上でアタッチ
	private RaycastHit hit;
	public GameObject loaderParking;
	public GameObject animationBtn;
	public GameObject load;
	public GameObject loadlifter;

	
	
	void Start()
	{
	}

	
	void Update()
	{
		
		if (Physics.Raycast(transform.position,-Vector3.up,out hit,30)){
			if (hit .collider.gameObject == loaderParking ){
				// Deactivating it stops later rays hitting it, so this runs once.
				loaderParking.SetActive (false);
				GetComponent <Rigidbody> ().isKinematic = true;
				animationBtn.SetActive (true);
				loadlifter.GetComponent<BoxCollider> ().enabled = false;
			}
		}
		
	}
}
