/*
 * Shows or hides the joystick and thumb together by enabling or disabling both Image components.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowJoystickScript : MonoBehaviour {
	
	public Image		joystick;
	public Image		thumb;

	// Use this for initialization
	void Start () {
	}

	public void ShowAll () 
	{
		joystick.enabled = true;
		thumb.enabled = true;
	}

	public void HideAll () 
	{
		joystick.enabled = false;
		thumb.enabled = false;
	}
}
