/*
 * Fills the end-of-level panel from the run's time, gold and emeralds, picks a medal by comparing
 * the time with the level's three thresholds, then stores results: the best challenge medal
 * reached in challenge mode, or missions, best time and leaderboard score otherwise, plus the
 * tutorial flags when tuto is set.
 */
using UnityEngine;
using UnityEngine.UI;

// Panneau de fin de niveau : temps, or, emeraudes, medaille, record
public class PanelEndScript : MonoBehaviour
{
    /// <summary>
    /// Medal from the last TimeGame call: 3 gold, 2 iron, 1 wood.
    /// </summary>
    public static int medalRef;

    public bool tuto;

    public Text timeText;
    public Text goldText;
    public Text emeraldText;
    public Image medalImg;

    private GameSettingsScript settings;
    private MedalReferenceScript medalReference;
    private ChallengeReferenceScript challengeReference;
    private MissionsLevelScript missions;
    private GooglePlayGamesScript googlePlay;

    void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
        challengeReference = GameObject.Find("MedalReference").GetComponent<ChallengeReferenceScript>();
        missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();

        if (GameObject.Find("GooglePlayGames"))
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
    }

    public void TimeGame(float time, int gold, int emeralds)
    {
        int level = LevelDataScript.idlevel;

        timeText.text = time + LanguageScript.GetLowerString(36);
        goldText.text = "x" + gold;
        emeraldText.text = "x" + emeralds;

        // The thresholds are read as increasingly strict: index 2 for gold, index 1 for iron, and
        // index 0 only for a challenge medal.
        int[] timer;
        if (settings.challenge)
            timer = challengeReference.GetTimer(level);
        else
            timer = medalReference.GetTimer(level);

        // E.g. thresholds {60, 45, 30} and time 40 fail index 2 but pass index 1, giving iron; a
        // time of 70 still gets the wood medal here.
        if (time <= timer[2])
        {
            medalRef = 3;
            medalImg.sprite = Resources.Load<Sprite>("icon_gold");
        }
        else if (time <= timer[1])
        {
            medalRef = 2;
            medalImg.sprite = Resources.Load<Sprite>("medaille fer");
        }
        else
        {
            medalRef = 1;
            medalImg.sprite = Resources.Load<Sprite>("medaille bois");
        }

        if (settings.challenge)
        {
            // 2 or, 1 fer, 0 bois (jamais revu a la baisse dans la journee)
            int reached = -1;
            if (time <= timer[2])
                reached = 2;
            else if (time <= timer[1])
                reached = 1;
            else if (time <= timer[0])
                reached = 0;

            // A time slower than timer[0] leaves reached at -1, which never beats the stored
            // value, whose default is also -1.
            if (reached > PlayerPrefs.GetInt("lastChallenge", -1))
                PlayerPrefs.SetInt("lastChallenge", reached);
        }
        else
        {
            missions.CheckAtEnd();

            // -1 marks a level without a record; lower times are better.
            float record = PlayerPrefs.GetFloat("best_record" + level, -1);
            if (record == -1 || time < record)
                PlayerPrefs.SetFloat("best_record" + level, time);

            if (googlePlay)
                googlePlay.PostLevelTime(level, time);
        }

        if (tuto)
        {
            PlayerPrefs.SetInt("tutoFinish", 1);
            if (PlayerPrefs.GetInt("firstTuto", 0) == 0)
                PlayerPrefs.SetInt("firstTuto", 1);
        }
    }
}
