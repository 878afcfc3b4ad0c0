/*
 * Shows the saved number of secrets found in the worldMenu's level as "n/2", reading the key
 * SecretAreaTriggerScript writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecretMenuScript : MonoBehaviour {
	
	public int					level;
	public WorldMenuLevelScript worldMenu;

	private Text				text;
	
	// Use this for initialization
	void Awake () {
		level = worldMenu.level;
		text = gameObject.GetComponent<Text> ();
		text.text = PlayerPrefs.GetInt ("SecretLevel" + level, 0) + "/2";
	}
	
	void Start () {
	}

	void Update () {
	}
}
