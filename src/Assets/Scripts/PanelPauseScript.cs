/*
 * Runs the in-level pause panel. Show stops game time with Time.timeScale = 0, tells the level
 * data it is paused, shows the boost and fills in the mission progress, and Close undoes those
 * steps. Awake looks up scene objects by name. Start fills the three time labels, using challenge
 * timers in challenge mode, and registers the panel with the ads manager. Pressing Escape toggles
 * the panel, and the application pausing opens it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class PanelPauseScript : MonoBehaviour
{
    public GameObject mainGO;
    public Text[] timeSec;
    public Text[] missionsStr;
    public Image[] stars;
    private MedalReferenceScript medalReference;
    private MissionsLevelScript missions;
    public GameObject loadingGO;
    private Animator myAnimator;
    public GameObject missionsGO;
    private MissionsDataScript missionsData;
    private LevelDataScript levelData;
    private BoostScript boostScript;
    private GameSettingsScript settings;
    private ChallengeReferenceScript challengeReference;
    private PlayerController playerController;
    private AdsManagerScript adsManager;
    public PanelRezScript panelRez;

    /// <summary>
    /// When false, the next Show call does nothing except set this back to true, so each false
    /// skips just one opening.
    /// </summary>
    public bool canPause = true;

    void Awake()
    {
        // GameObject.Find matches exact object names and returns null if none exists, so any
        // renamed object makes GetComponent throw here. The "MedalReference" object also supplies
        // the challenge component below.
        medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
        missionsData = GameObject.Find("MissionsData").GetComponent<MissionsDataScript>();
        challengeReference = GameObject.Find("MedalReference").GetComponent<ChallengeReferenceScript>();
        missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        myAnimator = mainGO.GetComponent<Animator>();
        playerController = GameObject.Find("Voulpy").GetComponent<PlayerController>();
        adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
    }

    private void Start()
    {
        // Each label shows one entry, index 0 to 2, of the level's timer array followed by
        // localized string 36 in lower case.
        timeSec[0].text = medalReference.GetTimer(LevelDataScript.idlevel)[0].ToString() + LanguageScript.get_string(36).ToLower();
        timeSec[1].text = medalReference.GetTimer(LevelDataScript.idlevel)[1].ToString() + LanguageScript.get_string(36).ToLower();
        timeSec[2].text = medalReference.GetTimer(LevelDataScript.idlevel)[2].ToString() + LanguageScript.get_string(36).ToLower();

        // In challenge mode the challenge timers overwrite the medal times, and the mission block
        // is hidden.
        if (settings.challenge)
        {
            timeSec[0].text = challengeReference.GetTimer(LevelDataScript.idlevel)[0].ToString() + LanguageScript.get_string(36).ToLower();
            timeSec[1].text = challengeReference.GetTimer(LevelDataScript.idlevel)[1].ToString() + LanguageScript.get_string(36).ToLower();
            timeSec[2].text = challengeReference.GetTimer(LevelDataScript.idlevel)[2].ToString() + LanguageScript.get_string(36).ToLower();
            missionsGO.SetActive(false);
        }

        // This registration is removed in OnDisable through RemovePause.
        adsManager.DefinePausePanel(this);
    }

    void OnDisable()
    {
        adsManager.RemovePause();
    }

    public void Close()
    {
        PanelManagerScript.open = false;

        mainGO.SetActive(false);
        // This restores normal speed after Show set the time scale to zero.
        Time.timeScale = 1f;
        levelData.Pause(false);

        // Show always shows the boost, but Close hides it only once the level timer has started.
        if (levelData.TimerStart)
        {
            boostScript.HideBoost();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // The panel does not open on its own while BDScript.isPlaying is true or after the level
        // has finished. Only a pause event (true) opens it, and resuming leaves it as it is.
        if (BDScript.isPlaying || levelData.levelFinish)
        {
            return;
        }

        if (pauseStatus)
        {
            Show();
        }
    }

    public void Show()
    {
        if (!canPause)
        {
            canPause = true;
            return;
        }

        PanelManagerScript.open = true;
        mainGO.SetActive(true);
        DefineTextMissions();
        // The pop-up animation on layer 0 restarts from time 0, so every opening plays it from the
        // start.
        myAnimator.Play("popUpPanelUpgrade", 0, 0);
        Time.timeScale = 0f;
        levelData.Pause(true);
        boostScript.ShowBoost();
    }

    public void GoMenu()
    {
        // The time scale is reset before scene 0 loads, because Time.timeScale carries over
        // between scenes and the menu would otherwise start frozen.
        levelData.GoBackFromPause();

        Time.timeScale = 1f;
        loadingGO.SetActive(true);
        ShieldPlayerScript.active = false;
        PanelManagerScript.open = false;

        SceneManager.LoadScene(0);
    }

    public void Replay()
    {
        // The level and the revive panel are reset before Close, which unpauses the level data and
        // resets the time scale. The player is reset last.
        levelData.ResetFromPause();
        panelRez.CancelAll();
        Close();
        Time.timeScale = 1f;

        playerController.ResetFromPause();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (levelData.levelFinish == true)
            {
                return;
            }

            // Escape opens this panel only when it is inactive and no panel is flagged open. When
            // the shared open flag is set, Escape closes this panel.
            if (mainGO.activeInHierarchy == false && !PanelManagerScript.open)
            {
                Show();
            }
            else if(PanelManagerScript.open)
            {
                Close();
            }
        }
    }

    void LateMenu()
    {
        
    }

    private void DefineTextMissions()
    {
        // GetBackMission(slot, level) returns an array: [0] is the index into textMissions, [1] is
        // the target and [2] is the current score.
        int id1m1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[0];
        int id1m2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[0];
        int id1m3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[0];

        int value1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[1];
        int value2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[1];
        int value3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[1];

        int currScore1 = missionsData.GetBackMission(0, LevelDataScript.idlevel)[2];
        int currScore2 = missionsData.GetBackMission(1, LevelDataScript.idlevel)[2];
        int currScore3 = missionsData.GetBackMission(2, LevelDataScript.idlevel)[2];

        // A value of 1 marks a completed mission. Its progress is set to the target, so a target
        // of 5 shows "5/5", and its star image becomes the "stars" sprite from Resources.
        if (missions.missionsValided[0] == 1)
        {
            currScore1 = value1;
            stars[0].sprite = Resources.Load<Sprite>("stars");
        }

        if (missions.missionsValided[1] == 1)
        {
            currScore2 = value2;
            stars[1].sprite = Resources.Load<Sprite>("stars");
        }

        if (missions.missionsValided[2] == 1)
        {
            currScore3 = value3;
            stars[2].sprite = Resources.Load<Sprite>("stars");
        }


        // Each line joins the mission text, two spaces and "current/target", then puts it all in
        // upper case, for example "... 3/10".
        missionsStr[0].text = (missionsData.textMissions[id1m1] + "  " + currScore1 + "/" + value1).ToUpper();
        missionsStr[1].text = (missionsData.textMissions[id1m2] + "  " + currScore2 + "/" + value2).ToUpper();
        missionsStr[2].text = (missionsData.textMissions[id1m3] + "  " + currScore3 + "/" + value3).ToUpper();
    }
}
