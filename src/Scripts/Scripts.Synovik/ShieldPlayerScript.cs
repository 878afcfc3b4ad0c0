/*
 * Toggles the player's shield object; active is static, so isOn reports the last call made on any
 * instance.
 */
using UnityEngine;

public class ShieldPlayerScript : MonoBehaviour {

	public GameObject 	shieldGO;

	public static bool active = false;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActiveShield()
	{
		active = true;
		shieldGO.SetActive (true);
	}

	public bool isOn()
	{
		return active;
	}

	public void RemoveShield()
	{
		active = false;
		shieldGO.SetActive (false);
	}
}
