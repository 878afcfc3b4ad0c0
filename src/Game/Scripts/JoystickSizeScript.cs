/*
 * On Android, when the screen diagonal exceeds 6.5 inches, Start enlarges both joystick and thumb
 * rectangles; the diagonal is computed from pixel dimensions divided by reported DPI.
 */
using UnityEngine;

public class JoystickSizeScript : MonoBehaviour {
public RectTransform joystick,thumb,fjoystick,fthumb;
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android)
		{
			if (DeviceDiagonalSizeInInches() > 6.5f)
			{
			joystick.sizeDelta = new Vector2(190,190);
			thumb.sizeDelta = new Vector2(80,80);
			fjoystick.sizeDelta = new Vector2(190,190);
			fthumb.sizeDelta = new Vector2(70,70);
			}
		}
	}
	
	public static float DeviceDiagonalSizeInInches () 
	{  
		float screenWidth = Screen.width / Screen.dpi;  
		float screenHeight = Screen.height / Screen.dpi;  
		// Pythagoras on inch width and height: a 3 by 4 inch screen gives 5 inches.
		float diagonalInches = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));  
		
		Debug.Log ("Getting device inches: " + diagonalInches);  
		
		return diagonalInches;  
	} 
}
