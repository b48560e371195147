/*
 * Shakes the object by setting its local position to a random point within a circle of radius 1.7,
 * once per frame. The countdown starts at 2 and drops by half a unit per second, so the shake
 * lasts about four seconds. One second after it ends, smoothfollow switches on the follow camera,
 * SmoothFollow, Rotation components and the clip GP. It enables the first vehicle and the pause
 * button only if the game is not over.
 */
using UnityEngine;

public class Shake : MonoBehaviour {
	public GameObject ControllerCam;
	public GameObject firstVehicle;
	public GameObject loader;
	public GameObject pauseBtn;
	public AudioClip GP;
	private AudioSource audios;
	
	private bool activate;
	private float shake = 2f;
	private float shakeAmount = 1.7f;
	private float decreaseFactor = 0.5f;
	
	
	void Start () {
		
		activate = true;
	}
	
	void Update () {
		if (shake > 0) {
			// insideUnitCircle is a Vector2, so the local z becomes 0 while shaking.
			transform.localPosition = Random.insideUnitCircle * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;

		}
		else {
			
			shake = 0f;
			Invoke("smoothfollow",1f);
			// The handover is scheduled once; the Invoke still runs with this script disabled.
			enabled = false;
			
		}
		
	}
	

	void smoothfollow() 

	{
		transform.GetComponent<AudioSource>().clip = GP;
		if ( !transform.GetComponent<AudioSource>().isPlaying) {
			transform.GetComponent<AudioSource>().Play ();
		}

		ControllerCam.SetActive(true);
		

		transform.gameObject.GetComponent<SmoothFollow>().enabled = true;
		// The loader is activated only in scenes with build index above 6, and activate limits
		// this to the first call.
		if (Application.loadedLevel > 6) {
			if(activate)
			{
				activate = false;
				loader.SetActive(true);	
			}

		}
		loader.GetComponent<Rotation>().enabled = true;
		if(!GameController.isGameover)
		{
			firstVehicle.GetComponent<Rotation>().enabled = true;
			pauseBtn.SetActive(true);
		}

	}
	
	    
}
