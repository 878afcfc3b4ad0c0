/*
 * Keeps the selected skin and each skin's unlock flag and card count in PlayerPrefs, held by one
 * instance that survives scene loads. Awake destroys any later copy, marks the base skin unlocked
 * and restores the saved selection. Unlocking and card gains write PlayerPrefs and then raise the
 * static OnValueChange event so listeners can refresh. Keys are built from enum names, so renaming
 * a Skins member loses its saved data.
 */
using UnityEngine;
using Firebase.Analytics;

public class SkinsSettingsScript : MonoBehaviour {
	
	// enum skins select
	public enum Skins {
		Render_Base_Skin = 0,
		Render_Beer_Helmet = 1,
		Render_Bonnet = 2,
		Render_Conquistadore = 3,
		Render_Crown = 4,
		Render_Eyes = 5,
		Render_Helmet = 6,
		Render_Hermes_Helmet = 7,
		Render_Hermit_Crab_Helmet = 8,
		Render_Inca = 9,
		Render_Indian = 10,
		Render_Indiana_Jones = 11,
		Render_Indigene = 12,
		Render_Jack_Sparrow = 13,
		Render_Lil_Kraken = 14,
		Render_One_Piece = 15,
		Render_Pirate = 16,
		Render_Skull = 17,
		Render_Tropical_Forest = 18,
		Render_Unicorn = 19,
		Render_Zombi = 20,
		SIZE_ENUM = 21,
	};
	public Skins skinsSelected;

	public delegate void RefreshValue();
	public static event RefreshValue 		OnValueChange;

	/// <summary>
	/// Static so later instances see it: the first Awake sets it, and every later copy destroys its
	/// own GameObject before touching PlayerPrefs or the event.
	/// </summary>
	private static bool exist = false;

	public void Awake()
	{
		if (!exist) {
			exist = true;
			DontDestroyOnLoad (this);
		} else {
			DestroyImmediate (this.gameObject);
			return ;
		}

		// The empty handler keeps OnValueChange non-null, so the direct invocations below do not
		// throw when nothing else listens.
		OnValueChange			+= NoNull;

		PlayerPrefs.SetInt ("skins_unlocked_"	+ Skins.Render_Base_Skin, 42);
		// Enum.Parse throws if the stored string no longer names a Skins member.
		skinsSelected = (Skins) System.Enum.Parse (typeof(Skins), PlayerPrefs.GetString ("skins_selected", "Render_Base_Skin"));
	}
	void Start () {
	}

	void NoNull() {
	}

	public int SkinsToStars (Skins tmpSkins) {
		
		if (tmpSkins == Skins.Render_Base_Skin
			|| tmpSkins == Skins.Render_Bonnet
			|| tmpSkins == Skins.Render_Hermit_Crab_Helmet
			|| tmpSkins == Skins.Render_Indiana_Jones
			|| tmpSkins == Skins.Render_Jack_Sparrow
			|| tmpSkins == Skins.Render_One_Piece) {
			return 0;
		} else if (tmpSkins == Skins.Render_Beer_Helmet
			|| tmpSkins == Skins.Render_Conquistadore
			|| tmpSkins == Skins.Render_Indian
			|| tmpSkins == Skins.Render_Lil_Kraken
			|| tmpSkins == Skins.Render_Pirate
			|| tmpSkins == Skins.Render_Skull
			|| tmpSkins == Skins.Render_Zombi
			|| tmpSkins == Skins.Render_Eyes
			|| tmpSkins == Skins.Render_Tropical_Forest) {
			return 1;
		} else if (tmpSkins == Skins.Render_Crown
			|| tmpSkins == Skins.Render_Helmet
			|| tmpSkins == Skins.Render_Hermes_Helmet
			|| tmpSkins == Skins.Render_Inca
			|| tmpSkins == Skins.Render_Indigene
			|| tmpSkins == Skins.Render_Unicorn) {
			return 2;
		}
		print ("WARNING : skinstostars missing");
		return 0;
	}

	public void SelectSkin(Skins tmpSkins) {
		skinsSelected = tmpSkins;
		PlayerPrefs.SetString ("skins_selected", tmpSkins.ToString ());
	}

	public int GetValueSkins(Skins tmpSkins) {
		return PlayerPrefs.GetInt ("skins_value_" + tmpSkins, 0);
	}

	public bool UnlockedSkins(Skins tmpSkins) {
		// 42 is the marker written on unlock; any other stored value, including the default 0,
		// counts as locked.
		if (PlayerPrefs.GetInt ("skins_unlocked_" + tmpSkins, 0) == 42) {
			return true;
		}
		return false;
	}

	public void UnlockThisSkins(Skins tmpSkins) {
		PlayerPrefs.SetInt ("skins_unlocked_" + tmpSkins, 42);
		OnValueChange ();

		// ANALYTICS
		Firebase.Analytics.Parameter[] parameters = new Firebase.Analytics.Parameter[]
			{
				new Firebase.Analytics.Parameter ("theme", tmpSkins.ToString()),
			};
		if (!LanguageScript.chinese) {
			FirebaseAnalytics.LogEvent ("Skins", parameters);
		}
	}

	public void LootCard(Skins tmpCard, int quantity) {
		int tmpQuantity = PlayerPrefs.GetInt ("skins_value_" + tmpCard, 0);
		// Counts are capped at 10: holding 8 and looting 5 stores 10.
		int result = tmpQuantity + quantity;
		if (result > 10) {
			result = 10;
		}
		PlayerPrefs.SetInt ("skins_value_" + tmpCard, result);
		
		OnValueChange();
	}

	public void BuyCardsShop(OneCardScript.card tmpCard, int quantity) {
		// Same capped update, but the key uses the OneCardScript.card name, so it matches
		// GetValueSkins only where that name equals a Skins name.
		int tmpQuantity = PlayerPrefs.GetInt ("skins_value_" + tmpCard, 0);
		int result = tmpQuantity + quantity;
		if (result > 10) {
			result = 10;
		}
		PlayerPrefs.SetInt ("skins_value_" + tmpCard, result);

		OnValueChange ();
	}

}
