/*
 * Drives one skin card. In Awake it activates the star object at the index that SkinsToStars
 * returns and loads the skin's sprite. While the card is enabled, it listens to
 * SkinsSettingsScript.OnValueChange to refresh the progress slider. SelectSkins reports the skin
 * to the panel and highlights the card, and UnselectSkins removes the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSkinsScript : MonoBehaviour
{
	public GameObject[] allStars;
	public Image spriteSkin;
	private SkinsSettingsScript skinsSettings;
	private Slider mySlider;
	public GameObject sliderGO;
	public GameObject validGO;
	public Text sliderText;
	public Image sliderBackground;
	public Color myColor;
	public Image selectSprite;
	public SkinsSettingsScript.Skins skins;
	public PanelSkinsScript panelSkins;
	public bool canBuy=false;
	
	void Awake()
	{
		mySlider = sliderGO.GetComponent<Slider>();
		skinsSettings = GameObject.Find("SkinsSettings").GetComponent<SkinsSettingsScript>();
		LoadSprite();
	}

	void OnEnable()
	{
		SkinsSettingsScript.OnValueChange += RefreshSliderValue;
		RefreshSliderValue();
	}

	void OnDisable()
	{
		SkinsSettingsScript.OnValueChange -= RefreshSliderValue;
	}

	void Start()
	{
		if(skins == skinsSettings.skinsSelected)
		{
			SelectSkins();
		}
	}
	
	void LoadSprite()
	{
		int index = skinsSettings.SkinsToStars(skins);
		allStars[index].SetActive(true);
		
		// The sprite is loaded from Resources by the enum name only when the image does not
		// already hold a sprite with that name.
		if (spriteSkin.sprite == null || spriteSkin.sprite.name != skins.ToString())
		{
			spriteSkin.sprite = Resources.Load<Sprite>(skins.ToString());
		}
	}
	

	void RefreshSliderValue()
	{
		int curr_val = skinsSettings.GetValueSkins(skins);
		bool completed = skinsSettings.UnlockedSkins(skins);
		mySlider.value = curr_val;
		sliderText.text = curr_val+"/10";
		// A value of 10 or more colours the slider and makes the card buyable; for example, 7
		// shows "7/10" and stays unbuyable. Once the skin is unlocked, buying is switched off and
		// the slider is replaced by the valid mark.
		if(curr_val>=10)
		{
			sliderBackground.color = myColor;
			canBuy=true;
		}
		
		if(completed)
		{
			canBuy=false;
			sliderGO.SetActive(false);
			validGO.SetActive(true);
		}
	}
	
	
	public void SelectSkins()
	{
		panelSkins.SelectSkin(skins);
		selectSprite.enabled=true;
	}
	
	public void UnselectSkins()
	{
		selectSprite.enabled=false;
	}



}
