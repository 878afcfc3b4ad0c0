/*
 * Drives the daily challenge panel. Refresh clears the per-day reward flags in PlayerPrefs when
 * "newDayChallenge" is set, then picks today's level from the day of the month and the reward kind
 * from the day of the week. It then grants any tier earned according to "lastChallenge" that has
 * not yet been claimed, and requests a daily leaderboard. Reward credits the tier's amount to the
 * shared GameSettingsScript, and LaunchChallenge hands currLevel to that same object before
 * loading the level scene. currLevel is only 1, as set in Awake, until Refresh has called
 * DefineLevel, so Refresh has to run before LaunchChallenge.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class PanelChallengeScript : MonoBehaviour {

	public Text levelText;

	public Text raking_name;
	public Text ranking_time;

	/// <summary>
	/// Indexed 0 to 2, one entry per reward tier, in the same order as spriteRewards, allValid,
	/// allGoRewards and allAnim.
	/// </summary>
	public Text[] valueRewards;

	public Image[] spriteRewards;

 	public GameObject loading;

	public Slider slider;
	/// <summary>
	/// DefineLevel gives both entries the same sprite.
	/// </summary>
	public Image[] imageLevel;

	/// <summary>
	/// Index 0, 1 and 2 match the "rewardWood", "rewardIron" and "rewardGold" flags used in
	/// Refresh.
	/// </summary>
	public GameObject[] allValid;
	public GameObject[] allGoRewards;

	public Animator[] allAnim;

	public Text[] rankingPos;
	public Text[] rankingName;
	public Text[] rankingScore;

	/// <summary>
	/// Per-tier amounts. goldRewards is used only on Monday, and boostRewards on every other day.
	/// </summary>
	public int[] goldRewards;
	public int[] boostRewards;
	
	public GameObject notifChallenge;

	GooglePlayGamesScript googlePlay;

	/// <summary>
	/// Overwritten by DefineLevel on each Refresh, because every day from 1 to 31 maps to a level.
	/// </summary>
	int currLevel;

	GameSettingsScript settings;
 
 	GameCenterScript gameCenter;

	void Awake () {
		settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
		// Without this object googlePlay stays null, and Refresh skips the leaderboard.
		if (GameObject.Find("GooglePlayGames"))
			googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
		currLevel = 1;
	}

	void Start () {

	}

	public void Refresh () {
		notifChallenge.SetActive(false);
		PlayerPrefs.SetInt("notifChallenge",0);

		slider.value = 0;

		// The default of 1 makes a missing key count as a new day. The reset sets lastChallenge to
		// -1, which earns no tier.
		if(PlayerPrefs.GetInt("newDayChallenge",1) == 1) {
			PlayerPrefs.SetInt ("newDayChallenge", 0);
			
			PlayerPrefs.SetInt ("rewardWood", 0);
			PlayerPrefs.SetInt ("rewardIron", 0);
			PlayerPrefs.SetInt ("rewardGold", 0);

			PlayerPrefs.SetInt("lastChallenge", -1);
		}

		// Both calls must come before levelText is set, because DefineLevel sets currLevel.
		DefineReward();
		DefineLevel();

		levelText.text = LanguageScript.get_string(7)+ " " + currLevel;

		int lastChallenge = PlayerPrefs.GetInt("lastChallenge",-1);

		// These checks show tiers claimed earlier. Each later match overwrites the slider, so it
		// ends at the highest claimed tier: 11.7, then 48.8, then 100.
		if(PlayerPrefs.GetInt ("rewardWood", 0) == 1) {
			allValid[0].SetActive(true);
			slider.value = 11.7f;

			allGoRewards[0].SetActive(false);
		}
		if(PlayerPrefs.GetInt ("rewardIron", 0) == 1) {
			allValid[1].SetActive(true);
			allGoRewards[1].SetActive(false);
			slider.value = 48.8f;
		}
		if(PlayerPrefs.GetInt ("rewardGold", 0) == 1) {
			allValid[2].SetActive(true);
			allGoRewards[2].SetActive(false);
			slider.value = 100;
		}

		// Tiers are cumulative. For example, lastChallenge 1 with nothing claimed grants wood and
		// iron in one Refresh, starts two coroutines and leaves the slider at 48.8. Setting the
		// flag first keeps the next Refresh from granting the tier again.
		if(lastChallenge >= 0 && PlayerPrefs.GetInt ("rewardWood", 0) == 0) {
			PlayerPrefs.SetInt ("rewardWood", 1);

			allValid[0].SetActive(true);
			slider.value = 11.7f;


			// Starting the coroutine by its string name passes the tier index as Reward's single
			// argument.
			StartCoroutine("Reward", 0);
			var parameters3 = new Firebase.Analytics.Parameter[] {
				new Firebase.Analytics.Parameter("boost", "shield")
			};

			if(!LanguageScript.chinese) {
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("challenge_wood", parameters3);
			}
		}

		if(lastChallenge >= 1 && PlayerPrefs.GetInt ("rewardIron", 0) == 0) {
			PlayerPrefs.SetInt ("rewardIron", 1);

			allValid[1].SetActive(true);
			slider.value = 48.8f;
			
			StartCoroutine("Reward", 1);

			var parameters3 = new Firebase.Analytics.Parameter[] {
				new Firebase.Analytics.Parameter("boost", "shield")
			};
			if(!LanguageScript.chinese) {
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("challenge_iron", parameters3);
			}	
		}

		// Gold needs lastChallenge to be exactly 2, while the other two tiers accept any value at
		// or above their index.
		if(lastChallenge == 2 && PlayerPrefs.GetInt ("rewardGold", 0) == 0) {
			PlayerPrefs.SetInt ("rewardGold", 1);
			
			allValid[2].SetActive(true);
			slider.value = 100;
			
			StartCoroutine("Reward", 2);

			var parameters3 = new Firebase.Analytics.Parameter[] {
				new Firebase.Analytics.Parameter("boost", "shield")
			};
			if(!LanguageScript.chinese) {
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("challenge_gold", parameters3);
			}
		}

		if (googlePlay)
			googlePlay.ShowMiniBoard(currLevel, GooglePlayGames.BasicApi.LeaderboardTimeSpan.Daily, rankingPos, rankingName, rankingScore);
	}

	/// <summary>
	/// Credits the tier's amount at once and enables that tier's Animator one second later.
	/// DayOfWeek.ToString yields English day names, so the final else covers Sunday. The day
	/// mapping matches DefineReward, so the amount granted is the one shown.
	/// </summary>
	IEnumerator Reward(int value) {
		string dayOfWeek = UnbiasedTime.Instance.Now().DayOfWeek.ToString();
		
		if(dayOfWeek == "Monday") {
			settings.MyGold += goldRewards[value];
		}else if(dayOfWeek == "Tuesday") {
			settings.MyShield += boostRewards[value];
		}else if(dayOfWeek == "Wednesday") {
			settings.MySleep += boostRewards[value];
		}else if(dayOfWeek == "Thursday") {
			settings.MySpeed += boostRewards[value];
		}else if(dayOfWeek == "Friday") {
			settings.MyShield += boostRewards[value];
		}else if(dayOfWeek == "Saturday") {
			settings.MySleep += boostRewards[value];
		}else {
			settings.MySpeed += boostRewards[value];
		}

		// Unity stops a coroutine when its GameObject is deactivated, so closing the panel within
		// this second leaves the animation off while the reward is already credited.
		yield return new WaitForSeconds(1);
		allAnim[value].enabled = true;
	}

	public void LaunchChallenge () {
		var parameters2 = new Firebase.Analytics.Parameter[] {
			new Firebase.Analytics.Parameter("boost", "shield")
		};
		if(!LanguageScript.chinese) {
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("challenge_launch", parameters2);
		}
		
		// Both values are written to the shared settings object before the scene changes.
		settings.lastLevel = currLevel;
		settings.challenge = true;

		GC.Collect();
		loading.SetActive(true);
		// The scene name is built from the level number; for example, day 3 gives "level_9".
		SceneManager.LoadScene("level_"+currLevel);
	}

	void DefineLevel () {
		// Days repeat in a 12-day cycle, so d, d+12 and d+24 share a level. Day 15 gives 9, and
		// day 31 maps like day 7 to 10. Days 8 to 12 list only two matches because d+24 would pass
		// 31.
		int actualDay = UnbiasedTime.Instance.Now().Day;

		if((actualDay == 1) || (actualDay == 13) || (actualDay == 25)) {
			currLevel = 1;
		}else if((actualDay == 2) || (actualDay == 14) || (actualDay == 26)) {
			currLevel = 5;
		}else if((actualDay == 3) || (actualDay == 15) || (actualDay == 27)) {
			currLevel = 9;
		}else if((actualDay == 4) || (actualDay == 16) || (actualDay == 28)) {
			currLevel = 4;
		}else if((actualDay == 5) || (actualDay == 17) || (actualDay == 29)) {
			currLevel = 2;
		}else if((actualDay == 6) || (actualDay == 18) || (actualDay == 30)) {
			currLevel = 6;
		}else if((actualDay == 7) || (actualDay == 19) || (actualDay == 31)) {
			currLevel = 10;
		}else if((actualDay == 8) || (actualDay == 20)) {
			currLevel = 8;
		}else if((actualDay == 9) || (actualDay == 21)) {
			currLevel = 3;
		}else if((actualDay == 10) || (actualDay == 22)) {
			currLevel = 7;
		}else if((actualDay == 11) || (actualDay == 23)) {
			currLevel = 11;
		}else if((actualDay == 12) || (actualDay == 24)) {
			currLevel = 12;
		}
		
		// Levels 4, 8 and 12 all use the "04" sprite. Other levels below 10 are zero-padded, so 9
		// loads "09", while 10 and 11 load "10" and "11".
		if(currLevel%4 == 0) {
			imageLevel[0].sprite = Resources.Load<Sprite>("04");
			imageLevel[1].sprite = Resources.Load<Sprite>("04");
		}else if(currLevel < 10) {
			imageLevel[0].sprite = Resources.Load<Sprite>("0"+currLevel);
			imageLevel[1].sprite = Resources.Load<Sprite>("0"+currLevel);
		}else {
			imageLevel[0].sprite = Resources.Load<Sprite>(""+currLevel);
			imageLevel[1].sprite = Resources.Load<Sprite>(""+currLevel);
		}
	}

	void DefineReward () {
		// The icon and the three "x" amounts follow the same day mapping that Reward uses to
		// credit the player.
		string dayOfWeek = UnbiasedTime.Instance.Now().DayOfWeek.ToString();
		
		if(dayOfWeek == "Monday") {
			spriteRewards[0].sprite = Resources.Load<Sprite>("coin");
			spriteRewards[1].sprite = Resources.Load<Sprite>("coin");
			spriteRewards[2].sprite = Resources.Load<Sprite>("coin");

			valueRewards[0].text = "x"+goldRewards[0];
			valueRewards[1].text = "x"+goldRewards[1];
			valueRewards[2].text = "x"+goldRewards[2];
		}else if(dayOfWeek == "Tuesday") {
			spriteRewards[0].sprite = Resources.Load<Sprite>("shield");
			spriteRewards[1].sprite = Resources.Load<Sprite>("shield");
			spriteRewards[2].sprite = Resources.Load<Sprite>("shield");

			valueRewards[0].text = "x"+boostRewards[0];
			valueRewards[1].text = "x"+boostRewards[1];
			valueRewards[2].text = "x"+boostRewards[2];
		}else if(dayOfWeek == "Wednesday") {
			spriteRewards[0].sprite = Resources.Load<Sprite>("sleep");
			spriteRewards[1].sprite = Resources.Load<Sprite>("sleep");
			spriteRewards[2].sprite = Resources.Load<Sprite>("sleep");

			valueRewards[0].text = "x"+boostRewards[0];
			valueRewards[1].text = "x"+boostRewards[1];
			valueRewards[2].text = "x"+boostRewards[2];
		}else if(dayOfWeek == "Thursday") {
			spriteRewards[0].sprite = Resources.Load<Sprite>("speed");
			spriteRewards[1].sprite = Resources.Load<Sprite>("speed");
			spriteRewards[2].sprite = Resources.Load<Sprite>("speed");

			valueRewards[0].text = "x"+boostRewards[0];
			valueRewards[1].text = "x"+boostRewards[1];
			valueRewards[2].text = "x"+boostRewards[2];
		}else if(dayOfWeek == "Friday") {
			spriteRewards[0].sprite = Resources.Load<Sprite>("shield");
			spriteRewards[1].sprite = Resources.Load<Sprite>("shield");
			spriteRewards[2].sprite = Resources.Load<Sprite>("shield");

			valueRewards[0].text = "x"+boostRewards[0];
			valueRewards[1].text = "x"+boostRewards[1];
			valueRewards[2].text = "x"+boostRewards[2];
		}else if(dayOfWeek == "Saturday") {
			spriteRewards[0].sprite = Resources.Load<Sprite>("sleep");
			spriteRewards[1].sprite = Resources.Load<Sprite>("sleep");
			spriteRewards[2].sprite = Resources.Load<Sprite>("sleep");

			valueRewards[0].text = "x"+boostRewards[0];
			valueRewards[1].text = "x"+boostRewards[1];
			valueRewards[2].text = "x"+boostRewards[2];
		}else {
			spriteRewards[0].sprite = Resources.Load<Sprite>("speed");
			spriteRewards[1].sprite = Resources.Load<Sprite>("speed");
			spriteRewards[2].sprite = Resources.Load<Sprite>("speed");

			valueRewards[0].text = "x"+boostRewards[0];
			valueRewards[1].text = "x"+boostRewards[1];
			valueRewards[2].text = "x"+boostRewards[2];
		}
	}
}
