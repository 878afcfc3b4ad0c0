/*
 * Shows one player cosmetic at a time by toggling hat and eye GameObjects and swapping the body
 * material. Awake looks up the shared SkinsSettingsScript, and Start passes its selected skin
 * through LoadSkin to Refresh. Refresh only switches the chosen pieces on and the default hat off.
 * HideOldSkins must therefore run first whenever the skin changes, or the previous skin's objects
 * and material stay visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsPlayerScript : MonoBehaviour {
	// Debug
	public SkinsSettingsScript.Skins 				debug;
	
	// enum skins
	private SkinsSettingsScript						skinsSettings;

	// All the skins --------------------------
	public GameObject	normalHat;

	public GameObject	indian;
	public GameObject	crown;
	public GameObject	beer;
	public GameObject	bonnet;
	public GameObject	conquistador;
	public GameObject	akuMask;
	public GameObject	helmetdark;
	public GameObject	hermes;
	public GameObject	bernard;
	public GameObject	inca;
	public GameObject	indiana;
	public GameObject	bowlcut;
	public GameObject	jackSparrow;
	public GameObject	lilKraken;
	public GameObject	strawhat;
	public GameObject	pirateHat;
	public GameObject	skull;
	public GameObject	unicorn;

	public GameObject	normalEyes;
	public GameObject	unicornEyes;
	public GameObject	zombiEyes;
	public GameObject	onlyEyes;

	public SkinnedMeshRenderer	bodyRenderer;
	public Material				materialBase;
	public Material				materialUnicorn;
	public Material				materialDarkHelmet;
	public Material				materialZombi;

	void Awake() {
		// Finds the settings object by scene name. This is done in Awake so the reference is set
		// before Start calls LoadSkin. If no object named SkinsSettings exists, GameObject.Find
		// returns null and the GetComponent call throws.
		skinsSettings = GameObject.Find ("SkinsSettings").GetComponent<SkinsSettingsScript> ();
	}

	// Use this for initialization
	void Start () {
		LoadSkin ();
	}

	void Update() {
	}

	/// <summary>
	/// Resets to the base look: normal eyes on, base material, and every hat and alternate eye
	/// object off. Refresh depends on this reset having run beforehand.
	/// </summary>
	public void HideOldSkins() {

		//Eyes
		normalEyes.SetActive (true);
		unicornEyes.SetActive (false);
		zombiEyes.SetActive (false);
		onlyEyes.SetActive (false);
		bodyRenderer.material = materialBase;

		// Skin
		normalHat.SetActive (false);
		indian.SetActive (false);
		crown.SetActive (false);
		beer.SetActive (false);
		bonnet.SetActive (false);
		conquistador.SetActive (false);
		akuMask.SetActive (false);
		helmetdark.SetActive (false);
		hermes.SetActive (false);
		bernard.SetActive (false);
		inca.SetActive (false);
		indiana.SetActive (false);
		bowlcut.SetActive (false);
		jackSparrow.SetActive (false);
		lilKraken.SetActive (false);
		strawhat.SetActive (false);
		pirateHat.SetActive (false);
		skull.SetActive (false);
		unicorn.SetActive (false);
	}

	/// <summary>
	/// Reads skinsSelected on each call, so calling this after the setting changes applies the new
	/// choice. It does not clear the previous skin itself.
	/// </summary>
	public void LoadSkin() {
		Refresh (skinsSettings.skinsSelected);
	}
		
	public void Refresh(SkinsSettingsScript.Skins skin) {
		// The default hat is cleared up front so it only stays on for Render_Base_Skin. A value
		// that matches no branch leaves the hat off and everything else unchanged.
		normalHat.SetActive (false);
		if (skin == SkinsSettingsScript.Skins.Render_Base_Skin ) {
			normalHat.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Hermes_Helmet) {
			hermes.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Hermit_Crab_Helmet) {
			bernard.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Inca) {
			inca.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Indiana_Jones) {
			indiana.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Indigene) {
			bowlcut.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Jack_Sparrow) {
			jackSparrow.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Lil_Kraken) {
			lilKraken.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_One_Piece) {
			strawhat.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Pirate) {
			pirateHat.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Skull) {
			skull.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Indian) {
			indian.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Crown) {
			crown.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Beer_Helmet) {
			beer.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Conquistadore) {
			conquistador.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Bonnet) {
			bonnet.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Tropical_Forest) {
			akuMask.SetActive (true);
		} else if (skin == SkinsSettingsScript.Skins.Render_Eyes) {
			// This skin swaps the eye objects instead of adding a hat.
			onlyEyes.SetActive (true);
			normalEyes.SetActive (false);
		} else if (skin == SkinsSettingsScript.Skins.Render_Zombi) {
			normalEyes.SetActive (false);
			zombiEyes.SetActive (true);
			// Only HideOldSkins undoes this material swap, by restoring materialBase.
			bodyRenderer.material = materialZombi;
		} else if (skin == SkinsSettingsScript.Skins.Render_Helmet) {
			// The helmet combines a hat, the eyes-only object and its own body material, so all
			// three must be reset when leaving it.
			helmetdark.SetActive (true);
			normalEyes.SetActive (false);
			onlyEyes.SetActive (true);
			bodyRenderer.material = materialDarkHelmet;
		} else if (skin == SkinsSettingsScript.Skins.Render_Unicorn) {
			// The unicorn skin replaces both the body material and the eyes, in addition to
			// showing its horn object.
			bodyRenderer.material = materialUnicorn;
			unicorn.SetActive (true);
			normalEyes.SetActive (false);
			unicornEyes.SetActive (true);
		}
	}
}
