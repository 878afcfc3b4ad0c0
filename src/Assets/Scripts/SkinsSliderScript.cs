/*
 * Mirrors one skin's stored value, read from the scene's SkinsSettings object, as an "n/10" label
 * and a slider position, and refreshes it whenever SkinsSettingsScript's static OnValueChange
 * event fires while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsSliderScript : MonoBehaviour {

	public Text sliderText;

	public SkinsSettingsScript.Skins currSkin;

	public Slider mySlider;

	public Color[] color;

	private int startBonus;

	private GameSettingsScript settings;
	private SkinsSettingsScript skinsSettings;
	// Use this for initialization
	void Start () {

	}

	void Awake(){
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
		skinsSettings = GameObject.Find ("SkinsSettings").GetComponent<SkinsSettingsScript> ();
		// Fills the UI once before any change event arrives.
		CheckValue ();
	}

	private void OnEnable(){
		SkinsSettingsScript.OnValueChange += CheckValue;
	}

	private void OnDisable(){
		SkinsSettingsScript.OnValueChange -= CheckValue;
	}

	public void CheckValue(){
		int currSkinValue = skinsSettings.GetValueSkins (currSkin);

		sliderText.text = currSkinValue + "/10";

		mySlider.value = currSkinValue;
	}
}
