/*
 * Each frame this shows Bars while this object is within 15 units of heap and hides it otherwise.
 */
using UnityEngine;

public class distanceActivateBar : MonoBehaviour {
	public Transform heap;
	public GameObject Bars;

	void Start () {
	
	}
	void Update () {
		if (heap && transform) {
			if(Vector3.Distance (transform.position, heap.position) < 15)
			{
				Bars.SetActive(true);
			}
			else {
				Bars.SetActive(false);
			}
		}

	}
}
