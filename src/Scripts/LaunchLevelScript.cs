/*
 * Shows a level's details pop-up and can start that level. PopUpLevel stores the level and fills
 * the panel: FormatMissions sets the title, stars, mission texts and medal times, and
 * RecordAndMedal sets the best time and medal. A delayed call then unlocks ClosePopUp. LaunchLevel
 * reads the stored level, so PopUpLevel must run before it. Awake finds the helper objects and the
 * Animator that the other methods rely on.
 */
using UnityEngine; using System.Collections; using GooglePlayGames; using UnityEngine.SceneManagement;using System;
using UnityEngine.UI;
public class LaunchLevelScript : MonoBehaviour {
public GameObject popUpGO;
public GameObject loading;
public string lastLevel;
public Text levelName;
public Text[] missions;
public Text[] missionsValue;
public Text recordTime;
public Text boardScore_name,boardScore_time;
public Image[] Allstars;
public GameObject[] AllMedals;
public PanelLifeMenuScript lifeMenu;
public Text[] valueMedal;
public Text[] rankingPos,rankingName,rankingScore;
GameCenterScript gameCenter;GameSettingsScript settings;
MissionsDataScript missionData;
MedalReferenceScript medalReference;
public GooglePlayGamesScript googlePlay;
	// Use this for initialization
	void Awake () {
		missionData = GameObject.Find ("MissionsData").GetComponent<MissionsDataScript> ();
		medalReference = GameObject.Find ("MedalReference").GetComponent<MedalReferenceScript> ();
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
		popUpLevel = popUpGO.GetComponent<Animator> ();
	}
	void Start()
	{
		if (GameObject.Find ("GooglePlayGames")) {
			googlePlay = GameObject.Find ("GooglePlayGames").GetComponent<GooglePlayGamesScript> ();
		}
	}

	/// <summary>
	/// currLevel holds the level string passed to PopUpLevel; ShowLeaderBoard and LaunchLevel parse
	/// it with int.Parse, so it must be numeric.
	/// </summary>
	string currLevel;Animator popUpLevel;
	public void PopUpLevel(string level)
	{
		currLevel = level;
		FormatMissions (level);RecordAndMedal (level);
		boardScore_name.text = string.Empty;
		if (googlePlay)
			googlePlay.ShowMiniBoard (int.Parse (level), GooglePlayGames.BasicApi.LeaderboardTimeSpan.Weekly,rankingPos,rankingName,rankingScore);
		print (level);
		// Cancelling first means reopening restarts the 0.42s delay, so a close arriving just
		// after a reopen stays blocked.
		CancelInvoke ("ProtectPopUp");
		Invoke ("ProtectPopUp", 0.42f);
	}
	void ProtectPopUp ()
	{
		allowClose = true;
	}
	void FormatMissions(string level)
	{
		levelName.text = (LanguageScript.get_string(7) + " " +level).ToUpper();
		lastLevel = "level_" + level;
		popUpLevel.Play("PopUpLevel");
		bool earnedStars1,earnedStar2,earnedStar3;
		// A star counts as earned when its key "level_<level>_<index>" holds 1. For level "4", the
		// first star reads "level_4_0".
		if ( PlayerPrefs.GetInt("level_" + level + "_0",0) == 1)
		{
			Allstars[0].sprite = Resources.Load<Sprite>("stars");
			earnedStars1 = true;
		}else{earnedStars1 = false;
			Allstars[0].sprite = Resources.Load<Sprite>("stars_empty_iron");
		}
		if ( PlayerPrefs.GetInt("level_" + level + "_1",0) == 1)
		{
			Allstars[1].sprite = Resources.Load<Sprite>("stars");
			earnedStar2 = true;
		}else{
			earnedStar2 = false;
			Allstars[1].sprite = Resources.Load<Sprite>("stars_empty_iron");
		}
		if ( PlayerPrefs.GetInt("level_" + level + "_2",0) == 1)
		{
			Allstars[2].sprite = Resources.Load<Sprite>("stars");
			earnedStar3 = true;
		}else{
			earnedStar3 = false;
			Allstars[2].sprite = Resources.Load<Sprite>("stars_empty_iron");
		}
		// For each of the three slots, GetBackMission returns an array. Element 0 indexes
		// textMissions, and element 1 is the mission's target count used below.
		int back = missionData.GetBackMission(0,int.Parse(level))[0];int back1 = missionData.GetBackMission(1,int.Parse(level))[0];int back2 = missionData.GetBackMission(2,int.Parse(level))[0];
		missions[0].text = missionData.textMissions[back].ToUpper();
		missions[1].text = missionData.textMissions[back1].ToUpper();
		missions[2].text = missionData.textMissions[back2].ToUpper();

		back = missionData.GetBackMission(0,int.Parse(level))[1];back1 = missionData.GetBackMission(1,int.Parse(level))[1];back2 = missionData.GetBackMission(2,int.Parse(level))[1];
		// An earned star shows the target as complete, such as "5/5"; an unearned one shows "0/5".
		// A target of 0 leaves the counter blank.
		if (earnedStars1 && back != 0)
		{
			missionsValue[0].text = back + "/" + back;
		}else if (back != 0)
		{
			missionsValue[0].text = "0/" + back;
		}else{
			missionsValue[0].text = string.Empty;
		}

		if (earnedStar2 && back1 != 0)
		{
			missionsValue[1].text = back1 + "/" + back1;
		}else if (back1 != 0)
		{
			missionsValue[1].text ="0/" + back1;
		}else{
			missionsValue[1].text = string.Empty;
		}

		if (earnedStar3 && back2 != 0)
		{
			missionsValue[2].text = back2 + "/" + back2;
		}else if (back2 != 0)
		{
			missionsValue[2].text = "0/" + back2;
		}else{
			missionsValue[2].text = string.Empty;
		}
		// GetTimer's three values are printed in slot order, each followed by the localized string
		// 36.
		valueMedal [0].text = (medalReference.GetTimer (int.Parse (level)) [0]) + LanguageScript.GetLowerString (36);
		valueMedal [1].text = (medalReference.GetTimer (int.Parse (level)) [1]) + LanguageScript.GetLowerString (36);
		valueMedal [2].text = (medalReference.GetTimer (int.Parse (level)) [2]) + LanguageScript.GetLowerString (36);
	}
	public void ShowLeaderBoard ()
	{
		if (googlePlay)
			googlePlay.ShowLevelLeaderBoard (int.Parse (currLevel));
	}
	void RecordAndMedal(string level)
	{
		// -1 is the default when no best time is saved for this level.
		float record = PlayerPrefs.GetFloat("best_record" + level,-1);
		int[] medalTimes = medalReference.GetTimer (int.Parse(level));

		for (int i = 0;i < AllMedals.Length;i ++) {
			AllMedals[i].SetActive(false);
		}

		// Thresholds are checked from medalTimes[2] down, so a record meeting several gets the
		// highest tier. With {60,45,30}, a record of 40 fails 30, meets 45 and shows AllMedals[2].
		// A record of 70, or none, shows AllMedals[0].
		if (record != -1) {
			if (record <= medalTimes[2]) {
				AllMedals[3].SetActive(true);
			} else if (record <= medalTimes[1]) {
				AllMedals[2].SetActive(true);
			} else if (record <= medalTimes[0]) {
				AllMedals[1].SetActive(true);
			} else {
				AllMedals[0].SetActive(true);
			}
		} else {
			AllMedals[0].SetActive(true);
		}

		if (record != -1) {
			recordTime.text = string.Empty + record + "s";
		} else {
			recordTime.text = string.Empty;
		}
	}
	/// <summary>
	/// allowClose stays false until ProtectPopUp runs. Clearing it on close means repeated close
	/// calls do nothing until the next PopUpLevel.
	/// </summary>
	bool allowClose;public void ClosePopUp()
	{
		if (!allowClose)
			return;
		allowClose = false;
		popUpLevel.Play("idle_popup_level");
	}
	public void LaunchLevel()
	{
		settings.challenge = false;
		settings.lastLevel = int.Parse (currLevel);
		// Saves the launched level number so it is kept between sessions.
		PlayerPrefs.SetInt ("LastLevelLaunch", settings.lastLevel);
		GC.Collect ();
		loading.SetActive(true);
		// lastLevel was set by FormatMissions, so the scene loaded is "level_" plus the level
		// string.
		SceneManager.LoadScene ("" + lastLevel);
	}
}
