/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;

public class waypointtutorial : MonoBehaviour {


	void Start () {
	
	}

	void Update () {
	
	}
}
