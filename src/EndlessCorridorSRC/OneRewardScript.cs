/*
 * Plays one reward card in a reward reveal. ShowElement resets the card and hands the loot to the
 * format method for its group, which fills texts and icons, adds the quantity straight to
 * GameSettingsScript or SkinsSettingsScript, and starts a counting coroutine. Resources and boosts
 * count the shown total up in ResourceValue from startResource to endResource, while bonuses and
 * skins fill a progress slider in SliderValue from startBonus and endBonus. Skins also pick a
 * random skin of the looted rarity and report it to a RecapRewardScript. Coroutines are started
 * and stopped by name, so HideAllElement can cancel a running count before the card is reused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OneRewardScript : MonoBehaviour {

		public Text nameItem;
		public Text kindText;
		public Text levelText;
		public Text numericText;

		public Image cardBB;
		public Text sliderText;
		public Slider slider;
		public Animator resourcesAnim;
		public Text resourcesText;
		public Image iconResources;
		public Image iconCard;
		public Animator progressAnim;
		public Image progressImg;
		public Image arrowProgress;
		public GameObject resourceCard;
		public GameObject bonusBoostCard;
		public GameObject resourcesGO;
		public GameObject sliderGO;
		public GameObject upgradeAvailable;
		public Color[] color;

		public GameObject[] allStars;
		

		private Animator myAnimator;
		private GameSettingsScript settings;
		/// <summary>
		/// startResource is moved toward endResource as ResourceValue counts. startBonus and
		/// endBonus matter only through their difference, which SliderValue adds to the slider.
		/// </summary>
		private float startResource;
		private float endResource;
		private int currLevelItem;
		private float startBonus;
		private float endBonus;
		/// <summary>
		/// Lerp factor for ResourceValue. It grows each step and is reset to 0 in HideAllElement,
		/// so a new count starts slowly.
		/// </summary>
		private float animationTime;
		/// <summary>
		/// Skin quantity of the current skins reward; SkinsFormat may raise it to 10 in the
		/// tutorial.
		/// </summary>
		private int skinsQuantity = 1;
		private SkinsSettingsScript skinsSettings;
		private RecapRewardScript myRecap;

		
		/// <summary>
		/// ShowElement routes the first nine values in groups of three. The skins values are
		/// handled only by the overload that takes a RecapRewardScript.
		/// </summary>
		public enum loot
		{
				gold,
				emerald,
				life,
				fly,
				tnt,
				nitro,
				shield,
				sleep,
				speed,
				skins_normal,
				skins_rare,
				skins_epic
		}

		/// <summary>
		/// Each rarity list's names must exist in SkinsSettingsScript.Skins and as sprite
		/// resources. SIZE_ENUM is the count used as the exclusive upper bound of the random pick.
		/// </summary>
		public enum skinsNormal 
		{
				Render_Bonnet,
				Render_Hermit_Crab_Helmet,
				Render_Indiana_Jones,
				Render_Jack_Sparrow,
				Render_One_Piece,
				SIZE_ENUM
		}

		public enum skinsRare 
		{
				Render_Beer_Helmet,
				Render_Conquistadore,
				Render_Eyes,
				Render_Indian,
				Render_Lil_Kraken,
				Render_Pirate,
				Render_Skull,
				Render_Tropical_Forest,
				Render_Zombi,
				SIZE_ENUM
		}

		public enum skinsEpic 
		{
				Render_Crown,
				Render_Helmet,
				Render_Hermes_Helmet,
				Render_Inca,
				Render_Indigene,
				Render_Unicorn,
				SIZE_ENUM
		}


		void Awake(){
				settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
				skinsSettings = GameObject.Find("SkinsSettings").GetComponent<SkinsSettingsScript>();
		// This Animator on the same object is played by state name in HideAllElement and
		// HideReward.
		myAnimator = GetComponent<Animator>();
		}
	
	public void OnEnable () {

				
		}
		

	
		
		private void HideAllElement(){

				// Restarting at normalized time 0 replays the pop-up even when the card is shown
				// again while it is already visible.
				myAnimator.Play ("PopUpCard", 0, 0);

				// Stopping by name works because both coroutines are started with string names; a
				// leftover count would otherwise keep writing to the reused texts.
				StopCoroutine ("SliderValue");
				StopCoroutine ("ResourceValue");
				animationTime = 0;

				upgradeAvailable.SetActive (false);
				resourceCard.SetActive (false);
				resourcesGO.SetActive (false);
				bonusBoostCard.SetActive (false);
				sliderGO.SetActive (false);

				arrowProgress.color = color [5];
				progressImg.color = color [5];
				
				// allStars needs at least three entries. SkinsFormat turns one back on for the
				// skin's star tier.
				allStars[0].SetActive(false);
				allStars[1].SetActive(false);
				allStars[2].SetActive(false);
		}

		/// <summary>
		/// Skins loot matches no branch here and leaves only the reset card.
		/// </summary>
		public void ShowElement(loot currLoot, int quantity){
				HideAllElement ();

				if (currLoot == loot.gold || currLoot == loot.emerald || currLoot == loot.life) {
						RessourcesFormat (currLoot, quantity);
				} else if (currLoot == loot.fly || currLoot == loot.tnt || currLoot == loot.nitro) {
						BonusFormat (currLoot, quantity);
				} else if (currLoot == loot.shield || currLoot == loot.sleep || currLoot == loot.speed) {
						BoostFormat (currLoot, quantity);
				}

		}

		/// <summary>
		/// Only skins loot is formatted. Any other loot leaves the card reset but still stores the
		/// recap and quantity.
		/// </summary>
		public void ShowElement(loot currLoot, int quantity, RecapRewardScript recapRewards){
				HideAllElement ();

				myRecap = recapRewards;
				skinsQuantity = quantity;

				if (currLoot == loot.skins_normal || currLoot == loot.skins_rare || currLoot == loot.skins_epic){
						SkinsFormat (currLoot);
				}
		}


		public void SkinsFormat(loot currLoot){


				SkinsSettingsScript.Skins skinCurrent = SkinsSettingsScript.Skins.Render_Bonnet;


				// A firstTuto value of 1 forces this skins reward to 10 and moves the flag to 2,
				// so it happens once.
				if (PlayerPrefs.GetInt ("firstTuto", 0) == 1) {
						skinsQuantity = 10;
						PlayerPrefs.SetInt ("firstTuto", 2);
				}



				sliderGO.SetActive (true);
				kindText.color = color[1];
				levelText.color = color[6];


				bonusBoostCard.SetActive (false);
				resourcesGO.SetActive (true);

				iconCard.rectTransform.localPosition = new Vector2 (0, 0);
				iconCard.rectTransform.sizeDelta = new Vector2(250f,250f);

				// These later toggles win over the ones above: the resource card shows, and the
				// boost card and resource counter stay hidden.
				bonusBoostCard.SetActive (false);
				resourceCard.SetActive (true);
				resourcesGO.SetActive (false);

				nameItem.text = "";
				kindText.text = LanguageScript.get_string(53).ToUpper();

				if (currLoot == OneRewardScript.loot.skins_normal) {
						// Random.Range with ints excludes its upper bound, so SIZE_ENUM itself is
						// never picked and each listed skin has the same chance.
						skinsNormal newSkin = (skinsNormal)Random.Range (0, (int)skinsNormal.SIZE_ENUM);
						skinCurrent = (SkinsSettingsScript.Skins)System.Enum.Parse (typeof(SkinsSettingsScript.Skins), newSkin.ToString());
						iconCard.sprite = Resources.Load <Sprite>(newSkin.ToString());
						myRecap.PreparSkins(newSkin.ToString(), skinsSettings.SkinsToStars(skinCurrent), skinsQuantity);
				} else if (currLoot == OneRewardScript.loot.skins_rare) {
						skinsRare newSkin = (skinsRare)Random.Range (0, (int)skinsRare.SIZE_ENUM);
						skinCurrent = (SkinsSettingsScript.Skins)System.Enum.Parse (typeof(SkinsSettingsScript.Skins), newSkin.ToString());
						iconCard.sprite = Resources.Load <Sprite>(newSkin.ToString());
						myRecap.PreparSkins(newSkin.ToString(), skinsSettings.SkinsToStars(skinCurrent), skinsQuantity);
				} else if (currLoot == OneRewardScript.loot.skins_epic) {
						skinsEpic newSkin = (skinsEpic)Random.Range (0, (int)skinsEpic.SIZE_ENUM);
						skinCurrent = (SkinsSettingsScript.Skins)System.Enum.Parse (typeof(SkinsSettingsScript.Skins), newSkin.ToString());
						iconCard.sprite = Resources.Load <Sprite>(newSkin.ToString());
						myRecap.PreparSkins(newSkin.ToString(), skinsSettings.SkinsToStars(skinCurrent), skinsQuantity);
				}

				


				levelText.text = "";
				// The count is read before LootCard is called, and the slider starts from it.
				// SliderValue then adds skinsQuantity, e.g. 4 owned plus 3 moves the bar from 4 to
				// 7 of 10, capped at 10.
				int valueCurrent = skinsSettings.GetValueSkins (skinCurrent);

				resourcesText.text = valueCurrent + "";
				sliderText.text = valueCurrent + "/10";
				slider.maxValue = 10;
				slider.value = valueCurrent;

				skinsSettings.LootCard (skinCurrent, skinsQuantity);

				startBonus = (valueCurrent - skinsQuantity);
				endBonus = valueCurrent;

				
				StartCoroutine ("SliderValue");

				numericText.text = "+" + skinsQuantity;
				allStars [skinsSettings.SkinsToStars (skinCurrent)].SetActive (true);
		}


		/// <summary>
		/// Plays the removal animation from its start; the object is not deactivated here.
		/// </summary>
		public void HideReward(){
				myAnimator.Play ("RemoveReward", 0, 0);
		}


		


		/// <summary>
		/// Each branch sets the slider from the current progress before adding quantity to the
		/// settings total. It takes start and end after the add, so their difference is what
		/// SliderValue adds.
		/// </summary>
		public void BonusFormat(loot currLoot, int quantity){

				bonusBoostCard.SetActive (true);
				sliderGO.SetActive (true);
				kindText.color = color[1];
				levelText.color = color[6];
			
				if (currLoot == loot.fly) {
					cardBB.sprite = Resources.Load<Sprite> ("fly");
					nameItem.text = LanguageScript.get_string(40).ToUpper();
					kindText.text = LanguageScript.get_string(51).ToUpper();

					currLevelItem = settings.MyLevelSeagull;
					levelText.text = LanguageScript.get_string(7) .ToUpper() + " " + settings.MyLevelSeagull;
					resourcesText.text = settings.MySeagull + "";
					// levelUpRef is read at level − 1, so the level must be at least 1 and within
					// the table.
					sliderText.text = settings.GetCurrentSeagull () + "/" + settings.levelUpRef[settings.MyLevelSeagull - 1];
					slider.maxValue = settings.levelUpRef[settings.MyLevelSeagull - 1];
					slider.value = settings.GetCurrentSeagull();
					settings.MySeagull += quantity;
					startBonus = (settings.GetCurrentSeagull() - quantity);
					endBonus = settings.GetCurrentSeagull();

					StartCoroutine ("SliderValue");

					numericText.text = "x" + quantity;


			} else if (currLoot == loot.tnt) {
					cardBB.sprite = Resources.Load<Sprite> ("tnt");
					nameItem.text = LanguageScript.get_string(41) .ToUpper();
					kindText.text = LanguageScript.get_string(51).ToUpper();

					currLevelItem = settings.MyLevelTNT;
					levelText.text = LanguageScript.get_string(7).ToUpper() + " " + settings.MyLevelTNT;
					resourcesText.text = settings.MyTNT + "";
					sliderText.text = settings.GetCurrentTNT () + "/" + settings.levelUpRef[settings.MyLevelTNT - 1];
					slider.maxValue = settings.levelUpRef[settings.MyLevelTNT - 1];
					slider.value = settings.GetCurrentTNT();
					settings.MyTNT += quantity;
					startBonus = (settings.GetCurrentTNT() - quantity);
					endBonus = settings.GetCurrentTNT();
			
					StartCoroutine ("SliderValue");

					numericText.text = "x" + quantity;

			} else if (currLoot == loot.nitro) {
					cardBB.sprite = Resources.Load<Sprite> ("nitro");
					nameItem.text = LanguageScript.get_string(42).ToUpper();
					kindText.text = LanguageScript.get_string(51) .ToUpper();

					currLevelItem = settings.MyLevelNitro;
					levelText.text = LanguageScript.get_string(7).ToUpper() + " " + settings.MyLevelNitro;
					resourcesText.text = settings.MyNitro + "";
					sliderText.text = settings.GetCurrentNitro () + "/" + settings.levelUpRef[settings.MyLevelNitro - 1];
					slider.maxValue = settings.levelUpRef[settings.MyLevelNitro - 1];
					slider.value = settings.GetCurrentNitro();
					settings.MyNitro += quantity;
					startBonus = (settings.GetCurrentNitro() - quantity);
					endBonus = settings.GetCurrentNitro() ;
	
					StartCoroutine ("SliderValue");

					numericText.text = "x" + quantity;
			}

			// If progress after the add reaches the level's threshold, the card switches to the
			// upgrade look.
			if (endBonus >= settings.levelUpRef[currLevelItem - 1]) {
					ActivateUpgrade ();
			}

	}


		/// <summary>
		/// Below BonusSettingsScript.maxLevel, the upgrade marker shows and the progress turns
		/// color[4]. At max level only the colour changes, to color[7], so color needs at least
		/// eight entries.
		/// </summary>
		private void ActivateUpgrade(){
				if (currLevelItem < BonusSettingsScript.maxLevel) {
						upgradeAvailable.SetActive (true);
						arrowProgress.color = color [4];
						progressImg.color = color [4];
				} else {
						arrowProgress.color = color [7];
						progressImg.color = color [7];
				}
		}

		/// <summary>
		/// After a 1.3 s pause, adds the whole gain in one jump and clamps it to the maximum. An
		/// already full slider stays put, and the pulse animation plays either way.
		/// </summary>
		IEnumerator SliderValue() {
				yield return new WaitForSeconds(1.3f);

				int current = (int)slider.value;

				if (current < slider.maxValue) {
						current += (int)(endBonus - startBonus);
						if (current >= slider.maxValue){
								current = (int)slider.maxValue;
						}

						slider.value = current;
						sliderText.text = current + "/" + slider.maxValue;
						

				}
				progressAnim.Play ("sliderPulse");
		}



		/// <summary>
		/// Adds quantity to the matching boost total in settings and records the totals before and
		/// after for ResourceValue. Loot other than the three boosts changes nothing.
		/// </summary>
		public void BoostFormat(loot currLoot, int quantity){

				if (currLoot == loot.shield) {

						bonusBoostCard.SetActive (true);
						resourcesGO.SetActive (true);
						
						cardBB.sprite = Resources.Load <Sprite>("shield");
						iconResources.sprite = Resources.Load<Sprite> ("shield");
						nameItem.text = LanguageScript.get_string(43) .ToUpper();
						kindText.text = LanguageScript.get_string(52).ToUpper();
						kindText.color = color[3];
						levelText.text = LanguageScript.get_string(46).ToUpper() + " :";
						levelText.color = color[2];
						resourcesText.text = settings.MyShield + "";
						numericText.text = "+" + quantity;
						startResource = settings.MyShield;
						settings.MyShield += quantity;
						endResource = settings.MyShield;
				StartCoroutine ("ResourceValue");


				} else if (currLoot == loot.sleep) {

						bonusBoostCard.SetActive (true);
						resourcesGO.SetActive (true);
						
						cardBB.sprite = Resources.Load <Sprite>("sleep");
						iconResources.sprite = Resources.Load <Sprite>("sleep");
						nameItem.text = LanguageScript.get_string(44).ToUpper();
						kindText.text = LanguageScript.get_string(52).ToUpper();
						kindText.color = color[3];
						levelText.text = LanguageScript.get_string(46).ToUpper() + " :";
						levelText.color = color[2];
						resourcesText.text = settings.MySleep + "";
						numericText.text = "+" + quantity;
						startResource = settings.MySleep;
						settings.MySleep += quantity;
						endResource = settings.MySleep;
				StartCoroutine ("ResourceValue");

				} else if (currLoot == loot.speed) {

						bonusBoostCard.SetActive (true);
						resourcesGO.SetActive (true);
						
						cardBB.sprite = Resources.Load <Sprite>("speed");
						iconResources.sprite = Resources.Load <Sprite>("speed");
						nameItem.text = LanguageScript.get_string(45).ToUpper();
						kindText.text = LanguageScript.get_string(52).ToUpper();
						kindText.color = color[3];
						levelText.text = LanguageScript.get_string(46).ToUpper() + " :";
						levelText.color = color[2];
						resourcesText.text = settings.MySpeed + "";
						numericText.text = "+" + quantity;
						startResource = settings.MySpeed;
						settings.MySpeed += quantity;
						endResource = settings.MySpeed;
				StartCoroutine ("ResourceValue");
				}

		}

		/// <summary>
		/// Counts resourcesText up from startResource to endResource and pulses the background at
		/// each shown value.
		/// </summary>
		IEnumerator ResourceValue() {

				yield return new WaitForSeconds(1.3f);
				// Spreads about 0.5 s of waits across the gain, e.g. +10 waits 0.05 s per step.
				// With no gain, the division gives infinity, but the loop never runs.
				float timing = 0.5f / (endResource - startResource);
				int elementSav = 0;

				while(startResource < endResource) {
						animationTime += Time.deltaTime * 1.0f;
						elementSav = (int)startResource;
						// animationTime grows by each frame's deltaTime and is not reset in the
						// loop, so later steps cover more ground. Truncation can leave the value
						// unchanged: from 100 to 110 with a factor of 0.02, Lerp gives 100.2,
						// which truncates to 100, so the check below forces 101.
						startResource = (int)Mathf.Lerp(startResource, endResource, animationTime);

						if (elementSav == startResource) {
								startResource += 1;
						}

						// Within 1 of the end, the value snaps to endResource, so the loop always
						// stops on the exact total.
						if (endResource - startResource <= 1) {
								startResource = endResource;
						}

						resourcesText.text = startResource + "";
						resourcesAnim.Play ("pulseBackgroundReward");
						yield return new WaitForSeconds(timing);
				}


		}



		/// <summary>
		/// Follows the same pattern as BoostFormat for gold, emeralds and lives. Emerald loot goes
		/// into settings.MyDiamond.
		/// </summary>
		public void RessourcesFormat(loot currLoot, int quantity){

				if (currLoot == loot.gold) {

						bonusBoostCard.SetActive (false);
						resourceCard.SetActive (true);
						sliderGO.SetActive (false);
						resourcesGO.SetActive (true);

						iconResources.sprite = Resources.Load <Sprite>("coin");

						iconCard.sprite = Resources.Load <Sprite>("coin");

						nameItem.text = LanguageScript.get_string(33) .ToUpper();
						kindText.text = LanguageScript.get_string(53).ToUpper();
						kindText.color = color[1];
						levelText.text = LanguageScript.get_string(47).ToUpper() + " :";
						levelText.color = color[2];
						resourcesText.text = settings.MyGold + "";
						numericText.text = "+" + quantity;
						startResource = settings.MyGold;
						settings.MyGold += quantity;
						endResource = settings.MyGold;
						StartCoroutine ("ResourceValue");
				} else if (currLoot == loot.emerald) {

						bonusBoostCard.SetActive (false);
						resourceCard.SetActive (true);
						sliderGO.SetActive (false);
						resourcesGO.SetActive (true);

						iconResources.sprite = Resources.Load <Sprite>("emerald");

						iconCard.sprite = Resources.Load <Sprite>("emerald");

						nameItem.text = LanguageScript.get_string(32).ToUpper();
						kindText.text = LanguageScript.get_string(53).ToUpper();
						kindText.color = color[1];
						levelText.text = LanguageScript.get_string(48).ToUpper() + " :";
						levelText.color = color[2];
						resourcesText.text = settings.MyDiamond + "";
						numericText.text = "+" + quantity;
						startResource = settings.MyDiamond;
						settings.MyDiamond += quantity;
						endResource = settings.MyDiamond;
						StartCoroutine ("ResourceValue");
				} else if (currLoot == loot.life) {
						
						bonusBoostCard.SetActive (false);
						resourceCard.SetActive (true);
						sliderGO.SetActive (false);
						resourcesGO.SetActive (true);
						
						iconResources.sprite = Resources.Load <Sprite>("hearth");
						
						iconCard.sprite = Resources.Load <Sprite>("hearth");
						
						nameItem.text = LanguageScript.get_string(39).ToUpper();
						kindText.text = LanguageScript.get_string(53).ToUpper();
						kindText.color = color[1];
						levelText.text = LanguageScript.get_string(54).ToUpper() + " :";
						levelText.color = color[2];
						resourcesText.text = settings.MyLife + "";
						numericText.text = "+" + quantity;
						startResource = settings.MyLife;
						settings.MyLife += quantity;
						endResource = settings.MyLife;
						StartCoroutine ("ResourceValue");
				} 

		}






	}
