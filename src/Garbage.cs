/*
 * Reacts to trigger zones by tag. Reaching a "garbageparking" zone either switches from the loader
 * to the excavator and dumper stage or ends the game, depending on loaderForShift. A "loaderanim"
 * zone plays the loader's pickup animation and then hides this object.
 */
using UnityEngine;
using System.Collections;

public class Garbage : MonoBehaviour {

    public GameObject loader,excavator,dumper;
    public bool loaderForShift;
    public GameObject liftBtn;
    public GameObject garbageArea;
	void Start ()
    {
       
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.name);
        if (other.collider.tag == "garbageparking")
        {
            if (loaderForShift)
            {
                loader.transform.rigidbody.isKinematic = true;
                loader.SetActive(false);
                dumper.SetActive(true);
                excavator.SetActive(true);
                excavator.rigidbody.isKinematic = true;               
                transform.rigidbody.isKinematic = true;
                liftBtn.SetActive(true);
                garbageArea.SetActive(false);
                // The follow camera is retargeted to the excavator, so the object named "Main
                // Camera" must carry SmoothFollow.
                GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(excavator.transform);
            }
            else
            {
                Debug.Log("GameOver");
                transform.gameObject.rigidbody.isKinematic = true;
                GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);

            }
        }
        if (other.collider.tag == "loaderanim")
        {
            Debug.Log("animatin");
            StartCoroutine(loadup());
        }
    }
    IEnumerator loadup()
    {
        loader.rigidbody.isKinematic = true;
        loader.GetComponent<Animation>().Play("take");
        // The loader stays kinematic for half a second while "take" plays; deactivating this
        // object comes last because it stops the coroutine.
        yield return new WaitForSeconds(0.5f);
        loader.rigidbody.isKinematic = false;
        this.gameObject.SetActive(false);
    }
	
}
