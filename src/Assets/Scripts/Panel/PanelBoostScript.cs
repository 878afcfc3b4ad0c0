/*
 * A popup offers one of three boosts, chosen by an index from 0 to 2, either for a rewarded video
 * or in three bundles priced in diamonds. Show stores the index, fills the text and icons, tints
 * prices the player can't afford red, plays the open animation and starts a half-second polling
 * loop that swaps the loading and unlock buttons depending on whether an ad is ready. The reward
 * and buy methods add to the matching counter in the settings object, refresh the boost display
 * and hide the panel. Hide cancels the polling, and the panel manager's escape event also calls
 * Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PanelBoostScript : MonoBehaviour
{
	public Text title;
	public Text description;
	public Image[] icon;
	public Text[] priceText;
	public Color colorRed;
	public GameObject mainGO;
	public PanelGemsScript panelGems;
	public GameObject unlockGO;
	public GameObject loadGO;

	Animator myAnimator;
	/// <summary>
	/// Index set by the last Show call; values other than 0, 1 or 2 match no branch in Show,
	/// RewardBoost or the Buy methods.
	/// </summary>
	int currValue;
	GameSettingsScript settings;
	BoostScript boostScript;
	AdsManagerScript adsManager;

	void Awake(){
		myAnimator = mainGO.GetComponent <Animator> ();
		// Each of these named objects must exist in the scene when the panel wakes, or
		// GetComponent is called on a null result.
		settings = GameObject.Find ("GameSettings").GetComponent <GameSettingsScript>();
		boostScript = GameObject.Find ("Boost").GetComponent <BoostScript>();
		adsManager = GameObject.Find ("AdsManager").GetComponent <AdsManagerScript>();
	}

	void Start(){
		PanelManagerScript.OnEscape += Hide;
	}

	void OnDestroy(){
		PanelManagerScript.OnEscape -= Hide;
	}

	/// <summary>
	/// Loads the sprite once per array element, so every icon ends up with the same sprite.
	/// </summary>
	void ChangeIcon(string str){
		for (int i = 0; i < icon.Length; i++) {
			icon [i].sprite = Resources.Load <Sprite> (str);
		}
	}
		
	public void Show(int value){
		currValue = value;
		// The panel is reused, so the red tint from an earlier Show must be cleared first.
		priceText [0].color = Color.white;
		priceText [1].color = Color.white;
		priceText [2].color = Color.white;

		if (value == 0) {
			title.text = LanguageScript.get_string (21);
			description.text = LanguageScript.get_string (68);
			ChangeIcon ("shield");
		} else if (value == 1) {
			title.text = LanguageScript.get_string (22);
			description.text = LanguageScript.get_string (69);
			ChangeIcon ("sleep");
		} else if (value == 2) {
			title.text = LanguageScript.get_string (23);
			description.text = LanguageScript.get_string (70);
			ChangeIcon ("speed");
		}

		// These thresholds match the Buy prices; with 10 diamonds only the first price stays
		// white.
		if (settings.MyDiamond < 7) {
			priceText [0].color = colorRed;
		}
		if (settings.MyDiamond < 18) {
			priceText [1].color = colorRed;
		}
		if (settings.MyDiamond < 32) {
			priceText [2].color = colorRed;
		}

		mainGO.SetActive (true);
		myAnimator.Play ("popUpPanelUpgrade", 0, 0);

		if (!LanguageScript.chinese) {
			FirebaseAnalytics.LogEvent("Show_boost",
				new Parameter ("level", "small"));
		}
		// CheckVideo reschedules itself, so this starts a loop that runs until Hide.
		CheckVideo();
	}

	public void Hide(){
		// Without CancelInvoke, the CheckVideo loop would keep toggling buttons while the panel is
		// hidden.
		CancelInvoke ();
		mainGO.SetActive (false);
	}

	/// <summary>
	/// Gives one unit of the selected boost, compared with 3, 9 or 18 units from the diamond
	/// bundles.
	/// </summary>
	public void RewardBoost(){
		if (currValue == 0) {
			settings.MyShield++;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent ("rewarded_shield");
			}
		} else if (currValue == 1) {
			settings.MySleep++;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent ("rewarded_sleep");
			}
		} else if (currValue == 2) {
			settings.MySpeed++;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent ("rewarded_speed");
			}
		}
		if (!LanguageScript.chinese) {
			FirebaseAnalytics.LogEvent ("rewarded_video");
		}
		boostScript.RefreshValue ();
		Hide ();
	}

	public void LaunchVideo(){
		// The polling loop may switch these buttons again on its next half-second tick.
		loadGO.SetActive (true);
		unlockGO.SetActive (false);
		adsManager.ShowBoost (this);
	}

	public void CheckVideo(){
		print ("yatta check video");
		if (adsManager.IsRewardedReady ()) {
			print ("yatta ready");
			loadGO.SetActive (false);
			unlockGO.SetActive (true);
		} else {
			print ("yatta NOT READY YET");
			loadGO.SetActive (true);
			unlockGO.SetActive (false);
		}

		// Invoke looks up the method by name, so renaming CheckVideo silently stops the loop.
		Invoke ("CheckVideo", 0.5f);
	}

	public void BuySmall(){
		// With 6 diamonds, this opens the gems panel and closes this one without buying anything.
		if (settings.MyDiamond < 7) {
			panelGems.Show ();
			Hide ();
			return;
		}
		// Small bundle: 7 diamonds for 3 units.
		settings.MyDiamond -= 7;
		if (currValue==0) {
			settings.MyShield += 3;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_shield", 
					new Parameter("size","small"));
			}
		}
		else if(currValue==1) {
			settings.MySleep += 3;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_sleep", 
					new Parameter("size","small"));
			}
		}
		else if(currValue==2) {
			settings.MySpeed += 3;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_speed", 
					new Parameter("size","small"));
			}
		}
		// Refreshes the boost display so it shows the new counter.
		boostScript.RefreshValue ();
		Hide ();
	}

	public void BuyMedium(){
		if (settings.MyDiamond < 18) {
			panelGems.Show ();
			Hide ();
			return;
		}
		// Medium bundle: 18 diamonds for 9 units.
		settings.MyDiamond -= 18;
		if (currValue==0) {
			settings.MyShield += 9;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_shield", 
					new Parameter("size","medium"));
			}
		}
		else if(currValue==1) {
			settings.MySleep += 9;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_sleep", 
					new Parameter("size","medium"));
			}
		}
		else if(currValue==2) {
			settings.MySpeed += 9;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_speed", 
					new Parameter("size","medium"));
			}
		}
		boostScript.RefreshValue ();
		Hide ();
	}

	public void BuyBiggie(){
		if (settings.MyDiamond < 32) {
			panelGems.Show ();
			Hide ();
			return;
		}
		// Big bundle: 32 diamonds for 18 units.
		settings.MyDiamond -= 32;
		if (currValue==0) {
			settings.MyShield += 18;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_shield", 
					new Parameter("size","big"));
			}
		}
		else if(currValue==1) {
			settings.MySleep += 18;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_sleep",
					new Parameter("size","big"));
			}
		}
		else if(currValue==2) {
			settings.MySpeed += 18;
			if (!LanguageScript.chinese) {
				FirebaseAnalytics.LogEvent("emerald_speed", 
					new Parameter("size","big"));
			}
		}
		boostScript.RefreshValue ();
		Hide ();
	}
}
