/*
 * Shows progress toward the next level of one bonus (fly, tnt or nitro), read from the
 * GameSettings object, as a "count/threshold" label and slider that are recoloured and flagged
 * when an upgrade is ready. CheckValue runs once in Awake and again on every
 * GameSettingsScript.OnValueChange while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderBonusScript : MonoBehaviour {

	public Text sliderText;

	public Image arrowProgress,progressImg;

	public Slider mySlider;
	public GameObject upgradeAvailable;
	public Color[] color;

	private int startBonus;

	private GameSettingsScript settings;
	private SkinsSettingsScript skinsSettings;
	public enum bonus {fly,tnt,nitro};
	public bonus currBonus;
	// Use this for initialization
	void Awake () {
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
		skinsSettings = GameObject.Find ("SkinsSettings").GetComponent<SkinsSettingsScript> ();
		CheckValue ();
	}

	private void OnEnable(){
		GameSettingsScript.OnValueChange += CheckValue;
	}

	private void OnDisable(){
		GameSettingsScript.OnValueChange -= CheckValue;
	}

	/// <summary>
	/// Resets to the default look (color[0], flag hidden) first, so each branch only has to apply
	/// the ready or maxed state; color needs at least three entries.
	/// </summary>
	public void CheckValue(){
		arrowProgress.color = color [0];
		progressImg.color = color [0];
		if (upgradeAvailable) {
			upgradeAvailable.SetActive (false);
		}
		if (currBonus == bonus.fly) {
			// The threshold is levelUpRef[level - 1]: at level 2 with 5 collected and
			// levelUpRef[1] = 10, the label reads "5/10", the slider spans 0..10, and no upgrade
			// shows until the count reaches 10.
			startBonus = settings.GetCurrentSeagull ();
			sliderText.text = startBonus + "/" + settings.levelUpRef [settings.MyLevelSeagull - 1];

			// At max level the label becomes localized string 61 in capitals and color[2] is used,
			// but levelUpRef is still indexed at this level, so it needs an entry there.
			if (settings.MyLevelSeagull >= BonusSettingsScript.maxLevel) {
				sliderText.text = LanguageScript.get_string (61).ToUpper();
				arrowProgress.color = color [2];
				progressImg.color = color [2];
			} else if (startBonus >= settings.levelUpRef [settings.MyLevelSeagull - 1]) {
				ActivateUpgrade ();
			}
			mySlider.maxValue = settings.levelUpRef [settings.MyLevelSeagull - 1];
			mySlider.value = settings.GetCurrentSeagull ();
		}
		else if (currBonus == bonus.tnt) {
			// Same logic as fly, using the TNT count and level.
			startBonus = settings.GetCurrentTNT ();
			sliderText.text = startBonus + "/" + settings.levelUpRef [settings.MyLevelTNT - 1];

			if (settings.MyLevelTNT >= BonusSettingsScript.maxLevel) {
				sliderText.text = LanguageScript.get_string (61).ToUpper();
				arrowProgress.color = color [2];
				progressImg.color = color [2];
			} else if (startBonus >= settings.levelUpRef [settings.MyLevelTNT - 1]) {
				ActivateUpgrade ();
			}
			mySlider.maxValue = settings.levelUpRef [settings.MyLevelTNT - 1];
			mySlider.value = settings.GetCurrentTNT ();
		}
		else if (currBonus == bonus.nitro) {
			startBonus = settings.GetCurrentNitro ();
			sliderText.text = startBonus + "/" + settings.levelUpRef [settings.MyLevelNitro - 1];

			if (settings.MyLevelNitro >= BonusSettingsScript.maxLevel) {
				sliderText.text = LanguageScript.get_string (61).ToUpper();
				arrowProgress.color = color [2];
				progressImg.color = color [2];
			} else if (startBonus >= settings.levelUpRef [settings.MyLevelNitro - 1]) {
				ActivateUpgrade ();
			}
			mySlider.maxValue = settings.levelUpRef [settings.MyLevelNitro - 1];
			mySlider.value = settings.GetCurrentNitro ();
		}
	}

	private void ActivateUpgrade(){
		if (upgradeAvailable) {
			upgradeAvailable.SetActive (true);
		}
		arrowProgress.color = color [1];
		progressImg.color = color [1];

	}
}
