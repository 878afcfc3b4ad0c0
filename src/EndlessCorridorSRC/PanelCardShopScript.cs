/*
 * Pop-up for buying one daily shop card with gold: ShowPanel finds the shop offer whose id matches
 * and copies its icon and price, and Buy parses that price, charges it, adds the card to the
 * matching stock and closes. Escape also closes it through the panel manager event.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCardShopScript : MonoBehaviour {
		public GameObject mainGO;
		public Image icon;
		public Text price;
		public ShopCardsScript shopCards;

		private Animator myAnimator;
		private GameSettingsScript settings;
		private SkinsSettingsScript skinsSettings;

		private OneCardScript.card currCard;
		private OneCardScript.id currID;
		private OneCardScript currOffer;

		void Awake () {
				myAnimator = mainGO.GetComponent<Animator> ();
				settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
				skinsSettings = GameObject.Find ("SkinsSettings").GetComponent<SkinsSettingsScript> ();
				// Subscribed in Awake and removed in OnDestroy so the static event does not keep
				// calling a destroyed panel.
				PanelManagerScript.OnEscape += Close;
		}

		void OnDestroy () {
				PanelManagerScript.OnEscape -= Close;
		}

		public void ShowPanel (OneCardScript.card card, OneCardScript.id id) {
				currCard = card;
				currID = id;

				for (int i = 0; i < shopCards.cards.Length; i++) {
						if (shopCards.cards [i].currID == id) {
								currOffer = shopCards.cards [i];
						}
				}

				icon.sprite = currOffer.icon.sprite;
				price.text = currOffer.price.text;

				myAnimator.Play ("popUpPanelUpgrade", 0, 0f);
				mainGO.SetActive (true);
		}

		// The price the offer shows
		public void Buy () {
				int cost = int.Parse (currOffer.price.text);

				if (settings.MyGold < cost) {
						return;
				}

				// Decrements the per-offer count stored under cards_ plus the id, starting from 3
				// when none is stored; e.g. the first purchase stores 2.
				PlayerPrefs.SetInt ("cards_" + currID, PlayerPrefs.GetInt ("cards_" + currID, 3) - 1);

				if (currCard == OneCardScript.card.shield) {
						settings.MyShield += 1;
				} else if (currCard == OneCardScript.card.sleep) {
						settings.MySleep += 1;
				} else if (currCard == OneCardScript.card.speed) {
						settings.MySpeed += 1;
				} else {
						skinsSettings.BuyCardsShop (currCard, 1);
				}

				settings.MyGold -= cost;

				Close ();
		}

		public void Close () {
				mainGO.SetActive (false);
		}
}
