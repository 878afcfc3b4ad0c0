/*
 * Shows the stars sprite when the PlayerPrefs key is 1, with level copied from worldMenu; for
 * example, level 2 and mission 3 read "level_2_3".
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsMenuScript : MonoBehaviour {
	public int level,mission;
	public Image myImage;
	public WorldMenuLevelScript worldMenu;
	// Use this for initialization
	void Awake () {
		level = worldMenu.level;
		if (PlayerPrefs.GetInt ("level_" + level + "_" + mission, 0) == 1) {
			myImage = this.gameObject.GetComponent<Image> ();
			myImage.sprite = Resources.Load<Sprite>("stars");
		}
	}
	
	void Start () {
		
	}
}
