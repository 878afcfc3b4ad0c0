/*
 * Picks the shop cards once per calendar day from the unbiased clock: a new date draws fresh
 * distinct cards, stores them with the date and shows the notification, while the same date
 * restores the stored cards.
 */
using UnityEngine;

public class ShopCardsScript : MonoBehaviour {
		public OneCardScript[] cards;
		public GameObject notifCards;

		void Start () {
				string today = UnbiasedTime.Instance.Now ().Date.ToString ("yyyy-MM-dd");

				if (PlayerPrefs.GetString ("dateCards", string.Empty) != today) {
						PlayerPrefs.SetString ("dateCards", today);
						PlayerPrefs.SetInt ("newDayChallenge", 1);
						NewCards ();
						notifCards.SetActive (true);
				} else {
						for (int i = 0; i < cards.Length; i++) {
								OneCardScript.card oldCard = (OneCardScript.card)PlayerPrefs.GetInt ("cardsShop_" + cards [i].currID, 0);
								cards [i].SameCard (oldCard);
						}
				}
		}

		// One card of the day for each offer, all different
		private void NewCards () {
				OneCardScript.card[] chosen = new OneCardScript.card[cards.Length];

				for (int i = 0; i < cards.Length; i++) {
						OneCardScript.card newCard;
						bool taken;
						do {
								// Redraws until the card differs from every earlier slot, so there
								// must be at least as many card kinds as offers or this loop never
								// ends.
								newCard = (OneCardScript.card)Random.Range (0, (int)OneCardScript.card.SIZE_ENUM);
								taken = false;
								for (int j = 0; j < i; j++) {
										if (chosen [j] == newCard) {
												taken = true;
										}
								}
						} while (taken);

						chosen [i] = newCard;
						PlayerPrefs.SetInt ("cardsShop_" + cards [i].currID, (int)newCard);
						cards [i].ResetCard (newCard);
				}
		}

		public void StopNotif () {
				notifCards.SetActive (false);
		}
}
