using UnityEngine;

public class TEST : MonoBehaviour {

	/// <summary>
	/// Logs 0, 1, 2, 4 and 5, because the loop skips 3.
	/// </summary>
	void Start () {
		for (int n = 0; n < 6; n++)
		{
			if (n == 3) {// Skips the number 3
				continue;
			}
			Debug.Log(n); // The number will be printed
		}
	}
	void Update () {
	
	}
}
