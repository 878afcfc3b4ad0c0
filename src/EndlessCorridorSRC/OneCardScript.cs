/*
 * Shows one shop card slot for either a boost card (shield, sleep, speed) or a skin card, and
 * keeps its name, icon, stars and price in step with the player's settings. GenerateCards does all
 * the drawing. It reads the slot's saved count from PlayerPrefs, gets the price from
 * calculateSmallPrice and tints it by whether settings.MyGold covers it. Skin cards then go
 * through DefineImage for their stars and the skins slider. OnEnable hooks ResetValue onto the
 * static change events of both settings scripts, so a change in either redraws the current card.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneCardScript : MonoBehaviour {
		public Text nameItem;
		public GameObject slider;
		public Text price;
		public Image icon;
		public Text kind;
		public PanelCardShopScript panelCards;
		public GameObject[] allStars;
		private SkinsSliderScript skinsSlider;
		private SkinsSettingsScript skinsSettings;

		public enum id
		{
			a,
			b,
			c
		}

		/// <summary>
		/// Entries after speed must match SkinsSettingsScript.Skins names and sprite resource
		/// names, because a card becomes a skin through Enum.Parse on its name and its icon is
		/// loaded by that name; a name missing from Skins makes Enum.Parse throw.
		/// </summary>
		public enum card
		{
			shield,
			sleep,
			speed,
			Render_Base_Skin,
			Render_Beer_Helmet,
			Render_Bonnet,
			Render_Conquistadore,
			Render_Crown,
			Render_Eyes,
			Render_Helmet,
			Render_Hermes_Helmet,
			Render_Hermit_Crab_Helmet,
			Render_Inca,
			Render_Indian,
			Render_Indiana_Jones,
			Render_Indigene,
			Render_Jack_Sparrow,
			Render_Lil_Kraken,
			Render_One_Piece,
			Render_Pirate,
			Render_Skull,
			Render_Unicorn,
			Render_Zombi,
			SIZE_ENUM
		}

		/// <summary>
		/// Its name ends the PlayerPrefs key of the saved count, e.g. slot b reads "cards_b", so
		/// the count belongs to the slot, not to the card shown in it.
		/// </summary>
		public id currID;

		/// <summary>
		/// color[0] tints a price the player can't pay, and color[2] tints the kind text of boost
		/// cards.
		/// </summary>
		public Color[] color;

		private GameSettingsScript settings;

		

		void Awake(){
				settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
				skinsSlider = slider.GetComponent<SkinsSliderScript>();
				skinsSettings = GameObject.Find("SkinsSettings").GetComponent<SkinsSettingsScript>();
		}

		void Start () {
				
		}

		
		void OnEnable(){
			
				SkinsSettingsScript.OnValueChange += ResetValue;

				GameSettingsScript.OnValueChange += ResetValue;

				ResetValue();


		}


		/// <summary>
		/// Both events are static, so without this removal they would keep calling ResetValue on a
		/// disabled card.
		/// </summary>
		void OnDisable(){
	
				SkinsSettingsScript.OnValueChange -= ResetValue;
				GameSettingsScript.OnValueChange -= ResetValue;
		}


		/// <summary>
		/// Defaults to shield, so a ResetValue before any GenerateCards call draws a shield card.
		/// </summary>
		private card currCard;
		private int maxQuantity;
		private int quantity = 3;
		private int smallSum;

		private int priceSmall = 2;
		private int priceMedium = 20;
		private int priceHigh = 100;

		public int priceVeryHigh = 200;



		public void GenerateCards(card newCard){

				currCard = newCard;
				foreach (GameObject star in allStars)
						star.SetActive (false);

				icon.rectTransform.sizeDelta = new Vector2(200f,200f);


				if (newCard == card.shield){


						nameItem.text = LanguageScript.get_string (21).ToUpper();

						if (icon.sprite == null || icon.sprite.name != "shield") {
								icon.sprite = Resources.Load<Sprite> ("shield");
						}
						kind.text = LanguageScript.get_string (52);
						kind.color = color [2];

						slider.SetActive (false);

						maxQuantity = 30;
						// A missing key counts as 3. Boost cards cost 100 per missing unit plus
						// 100, so 3 of 30 gives 100 × 28 = 2800.
						quantity = PlayerPrefs.GetInt ("cards_" + currID, 3);
						smallSum = calculateSmallPrice(priceHigh);


						price.text = smallSum + "";



				} else if (newCard == card.sleep) {

						nameItem.text = LanguageScript.get_string (22).ToUpper();

						if (icon.sprite == null || icon.sprite.name != "sleep") {
								icon.sprite = Resources.Load<Sprite> ("sleep");
						}
						kind.text = LanguageScript.get_string (52);
						kind.color = color [2];

						slider.SetActive (false);

						maxQuantity = 30;
						quantity = PlayerPrefs.GetInt ("cards_" + currID, 3);
						smallSum = calculateSmallPrice(priceHigh);

						price.text = smallSum + "";
				
				} else if (newCard == card.speed) {

						nameItem.text = LanguageScript.get_string (23).ToUpper();

						if (icon.sprite == null || icon.sprite.name != "speed") {
								icon.sprite = Resources.Load<Sprite> ("speed");
						}
						kind.text = LanguageScript.get_string (52);
						kind.color = color [2];

						slider.SetActive (false);

						maxQuantity = 30;
						quantity = PlayerPrefs.GetInt ("cards_" + currID, 3);
						smallSum = calculateSmallPrice(priceHigh);

						price.text = smallSum + "";
				
				} else {

						SkinsSettingsScript.Skins skinCurrent = (SkinsSettingsScript.Skins)System.Enum.Parse (typeof(SkinsSettingsScript.Skins), currCard.ToString ());

						int tmpPrice = 0;

						int current = skinsSettings.SkinsToStars (skinCurrent);

						// Star tiers 0, 1 and 2 cost 50, 100 and 200 per unit, and any other star
						// count leaves the unit price at 0. With one star and 3 of 10 saved, the
						// price is 100 × 8 = 800.
						if (current == 0) {
								tmpPrice = 50;
						} else if (current == 1) {
								tmpPrice = 100;
						} else if (current == 2) {
								tmpPrice = 200;
						}


						nameItem.text = "";


						kind.text = "";

						slider.SetActive (true);

						maxQuantity = 10;
						quantity = PlayerPrefs.GetInt ("cards_" + currID, 3);
						smallSum = calculateSmallPrice(tmpPrice);

						price.text = smallSum + "";


						DefineImage ();
				}




				if (smallSum > settings.MyGold) {
						price.color = color [0];
				} else {
						price.color = Color.white;
				}


		}

		/// <summary>
		/// The SkinsToStars result indexes allStars, so it must lie inside the array; GenerateCards
		/// has already turned every star off.
		/// </summary>
		private void DefineImage(){

				SkinsSettingsScript.Skins skinCurrent = (SkinsSettingsScript.Skins)System.Enum.Parse (typeof(SkinsSettingsScript.Skins), currCard.ToString ());


				int numeroStars = skinsSettings.SkinsToStars (skinCurrent);


				allStars [numeroStars].SetActive (true);


		if (icon.sprite == null || icon.sprite.name != currCard.ToString()) {
			icon.sprite = Resources.Load<Sprite> (currCard.ToString() );
		}






				skinsSlider.currSkin = skinCurrent;
				skinsSlider.CheckValue ();
		}


		public void ResetValue(){
				GenerateCards (currCard);
		}

		/// <summary>
		/// Returns price × (1 + maxQuantity − quantity). The loop never runs when quantity ≥
		/// maxQuantity, so a full or overfull slot costs one unit price.
		/// </summary>
		private int calculateSmallPrice(int price){

				int sum = price;

				for (int i = 0; i < maxQuantity - quantity; i++) {
						sum += price;
				}

				return sum;

		}


		public void SameCard(card newCard){
				GenerateCards (newCard);
		}

		/// <summary>
		/// Sets the slot's saved count to the card type's maximum (30 or 10), which drops the price
		/// to one unit price, then redraws.
		/// </summary>
		public void ResetCard(card newCard){

				if (newCard == card.shield || newCard == card.sleep || newCard == card.speed) {
						PlayerPrefs.SetInt ("cards_" + currID, 30);
						GenerateCards (newCard);
				} else {
						PlayerPrefs.SetInt ("cards_" + currID, 10);
						GenerateCards (newCard);
				}
		}


		public void CallPanelCards(){
				panelCards.ShowPanel (currCard, currID);
		}

}
