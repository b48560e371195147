/*
 * Scales coordinates from an 800 by 480 reference layout to the current screen size.
 */
using UnityEngine;

public class Utils 
{
	public static float getX(float valX)
	{
		// The percentage step cancels out: getX(400) on a 1920-wide screen gives 960, and percX
		// does the same.
		float realPercentage = valX/800 * 100;
		return realPercentage /100 * Screen.width;
	}

	public static float percX(float valX)
	{
		float res = (valX / 800) * 100;
		return res / 100 * Screen.width;
	}
	
	public static float getY(float valY)
	{
		float realPercentage = valY/480 * 100;
		return realPercentage /100 * Screen.height;
	}
	
	public static float percY(float valY)
	{
		float res = (valY / 480) * 100;
		return res / 100 * Screen.height;
	}
	
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown (KeyCode.Escape);
	}
	
}
