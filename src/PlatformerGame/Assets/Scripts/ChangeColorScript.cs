/*
 * Makes this object's Image fully transparent 0.01 seconds after each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColorScript : MonoBehaviour
{
	private Image myImage;
	
	void Awake()
	{
		myImage = GetComponent<Image>();
	}
	
	void OnEnable()
	{
		Invoke("LateEnable",0.01f);
	}
	
	void LateEnable()
	{
		myImage.color = new Color(0,0,0,0);
	}
	
	
}
