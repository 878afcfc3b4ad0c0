/*
 * Runs one level's session: a minute and second timer that leaves out paused time, the gold and
 * emerald counts, the three bonus flags and death handling, with mission events passed on to
 * MissionsLevelScript. Awake looks up the scene objects by name, and only does so when a
 * "Missions" object exists. StartTimer records the start, FixedUpdate redraws the timer while it
 * runs unpaused, StopTimer stores a rounded end time, and EndLevel hands that time, the gold and
 * the emeralds to the end panel. PlayerDie and ResetFromPause reset the bonus scripts and then run
 * every method added to myMultiDelegate.
 */
using UnityEngine;
using UnityEngine.UI;


using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
public class LevelDataScript : MonoBehaviour {

	/// <summary>
	/// Parameterless callback type, so myMultiDelegate can chain several handlers, and all of them
	/// run on death or reset.
	/// </summary>
	public delegate void MultiDelegate();

	public int level;
	public  Text mnText;
    public  Text scText;
    public bool TimerStart;
	public Text goldText;
    public PanelEndScript panelEnd;
    public bool planeur;
    public bool grounder;
    public bool nitro;

    public GliderScript gliderScript;
    public GrounderScript grounderScript;
    public NitroScript nitroScript;

    public GameObject NitroReward;

    public Animator endAnim;

    public PanelNoLifeScript panelNoLife;

    private float startTime;
    private int valueGold;
    private float endTime;
    
    private MissionsLevelScript missions;
    /// <summary>
    /// Static copy of level, set in Awake and used in the EndLevel analytics event name; it is
    /// shared by every instance.
    /// </summary>
    public static int idlevel;
    private int minute;
    private int seconde;

	/// <summary>
	/// Two-digit strings "00" to "59" built in Awake; the timer text is read from this table by
	/// index, so 7 becomes "07" with no formatting call.
	/// </summary>
	public string[] soixante;
	public MultiDelegate myMultiDelegate;

    public bool levelFinish;

    private bool pause;
    private BoostScript boostScript;
    private int newEm = 0;
    private GameSettingsScript settings;
    private PanelRezScript panelRez;
    /// <summary>
    /// Total seconds spent paused since StartTimer. It is subtracted from elapsed real time in
    /// FixedUpdate and StopTimer.
    /// </summary>
    private float pauseValue;
    /// <summary>
    /// Real time at which the latest pause began; it stays 0 until the first pause, which
    /// Pause(false) checks.
    /// </summary>
    private float startPause;
    private PlayerController playerController;
    private AdsManagerScript adsManager;
    private int dieCount;

    void Awake(){

        // Every reference below, including the timer texts that Start, ResetTimer and FormatTimer
        // write to, is assigned only inside this branch.
        if (GameObject.Find("Missions"))
        {

            missions = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
            idlevel = level;
            boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
            playerController = GameObject.Find("Voulpy").GetComponent<PlayerController>();

            gliderScript = GameObject.Find("Voulpy").GetComponent<GliderScript>();
            grounderScript = GameObject.Find("Voulpy").GetComponent<GrounderScript>();
            nitroScript = GameObject.Find("Voulpy").GetComponent<NitroScript>();

            goldText = GameObject.Find("value_gold").GetComponent<Text>();
            mnText = GameObject.Find("timer_minute").GetComponent<Text>();
            scText = GameObject.Find("timer_second").GetComponent<Text>();

            panelRez = GameObject.Find("Panel_rez").GetComponent<PanelRezScript>();
            panelNoLife = GameObject.Find("Panel_life").GetComponent<PanelNoLifeScript>();

            if (GameObject.Find("GameSettings"))
                settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

            soixante = new string[60];
            for (int i = 0; i < 60; i++)
            {
                if (i < 10)
                    soixante[i] = "0" + i;
                else
                    soixante[i] = "" + i;
            
            }

            adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Logs a Firebase event named after the level number unless LanguageScript.chinese is set;
        // the same rule guards the event in EndLevel.
        var p = new Parameter[]
        {
     new Parameter("level", level),
        };
        if (!LanguageScript.chinese)
            FirebaseAnalytics.LogEvent("Launch_"+level, p);

        scText.text = (soixante[0]);
        mnText.text = (soixante[0]);

    }

    /// <summary>
    /// Raw real time since startTime; unlike FixedUpdate and StopTimer, this does not subtract
    /// pauseValue.
    /// </summary>
    public float GetTime()
    {
        return Time.realtimeSinceStartup - startTime;
    }

    /// <summary>
    /// Uses realtimeSinceStartup, which Time.timeScale does not affect. For example, a pause at
    /// 30.0 s and a resume at 35.5 s add 5.5 to pauseValue.
    /// </summary>
    public void Pause(bool value)
    {
        if (value)
        {
            startPause = Time.realtimeSinceStartup;
        }
        else
        {
            if(startPause != 0)
                pauseValue += Time.realtimeSinceStartup - startPause;
        }
        pause = value;

    }

    void FixedUpdate()
    {

        if (TimerStart && !pause)
        {
            // Shown time is elapsed real time minus accumulated pauses.
            FormatTimer(((Time.realtimeSinceStartup - startTime)-pauseValue));
        }

    }

    /// <summary>
    /// Shows the revive panel and clears all bonuses; the timer and lives are left to ValidDeath.
    /// </summary>
    public void PlayerDie()
    {
        panelRez.Show();

        grounderScript.Reset();
        gliderScript.Reset();
        nitroScript.Reset();

        if (myMultiDelegate != null)
        {
            myMultiDelegate();
        }
    }

    public void ResetFromPause()
    {
        grounderScript.Reset();
        gliderScript.Reset();
        nitroScript.Reset();

        ResetTimer();

        if (myMultiDelegate != null)
        {
            myMultiDelegate();
        }
    }

    /// <summary>
    /// Leaving from pause while dead, with the revive panel open, costs one life outside challenge
    /// mode.
    /// </summary>
    public void GoBackFromPause()
    {
        if (playerController.dead && PanelRezScript.isShow)
        {
            if(!settings.challenge)
                settings.MyLife--;
        }
    }

    public void ValidDeath()
    {
        // The timer is reset before the challenge check, so it restarts even when no life is lost.
        ResetTimer();

        if (settings.challenge)
            return;

        settings.MyLife--;
        
        // Reaching zero or fewer lives opens the no-life panel.
        if (settings.MyLife <= 0)
        {
            panelNoLife.Open();
        }
    }

    /// <summary>
    /// Example: 125.7 s gives minute 2 and seconde 5, shown as "02" and "05". Minute text changes
    /// only for 1 to 59, so it keeps "00" below a minute and stays at "59" from 60 minutes on.
    /// </summary>
    private void FormatTimer(float value)
    {
        minute = (int)(value / 60);
        seconde = (int)(value % 60);



        if (minute < soixante.Length && minute > 0)
            mnText.text = (soixante[minute]);
        if (seconde < soixante.Length && seconde >= 0)
            scText.text = (soixante[seconde]);
    }

    //Debut du timer départ
    public void StartTimer()
    {

        // The guard keeps repeated calls from restarting a running timer; clearing pauseValue here
        // starts each run with no pause time.
        if(!TimerStart){
            pauseValue = 0;
            boostScript.HideBoost();
            TimerStart = true;
            startTime = Time.realtimeSinceStartup;
        }

    }
	/// <summary>
	/// This and the following monster, box, secret-area, circle and nitro handlers forward straight
	/// to MissionsLevelScript found in Awake.
	/// </summary>
	public void MonsterDead(){
		missions.MonsterDead ();

	}

    public void MonsterDeadElement(){
        missions.MonsterDeadElement();
    }

    public void BossDie()
    {

        // Enabling the animator starts the end sequence; nothing else happens on boss death here.
        endAnim.enabled = true;

    }

    public void MonsterTNTDead()
    {
        missions.MonsterTNTDead();
    }

    public void BoxExplode()
    {
        missions.IncreaseBox();
    }

    public void FindSecretArea()
    {
        missions.FindSecretArea();

    }

    //Valeur de l'emeraude recupérer dans le niveau
    public void LootEmerald()
    {
        // newEm counts this run's emeralds for the end panel, while MyDiamond is credited at once
        // rather than in EndLevel as gold is.
        newEm++;
        settings.MyDiamond++;
    }

    public void LootCircle()
    {
        missions.IncreaseCircle();
    }

    /// <summary>
    /// Each bonus sets its flag and activates its script; only nitro also shows NitroReward. The
    /// Remove methods below clear the flags only.
    /// </summary>
    public void GetBonus(ActivateBonusScript.bonus bonusItem)
    {
        if (bonusItem == ActivateBonusScript.bonus.planeur)
        {
            planeur = true;
            gliderScript.GetGlider();
        } else if (bonusItem == ActivateBonusScript.bonus.grounder)
        {
            grounder = true;
            grounderScript.GetGrounder();
        }
        else if (bonusItem == ActivateBonusScript.bonus.nitro)
        {
            nitro = true;

            nitroScript.GetNitro();
            NitroReward.SetActive(true);
        }
    }

    public void RemoveNitro()
    {
        nitro = false;
    }

    public void RemoveGrounder()
    {
        grounder = false;
    }
    public void RemovePlaneur()
    {
        planeur = false;
    }

    /// <summary>
    /// Stops the timer and shows "00:00"; pauseValue is cleared later, by StartTimer.
    /// </summary>
    public void ResetTimer()
    {
        TimerStart = false;
        startTime = Time.realtimeSinceStartup;
        scText.text = (soixante[0]);
        mnText.text = (soixante[0]);
    }

    //Fin du timer 
    public void StopTimer()
    {
        levelFinish = true;
        TimerStart = false;

        // Rounded to hundredths, e.g. 83.456 becomes 8345.6, then 8346, then 83.46.
        endTime = Time.realtimeSinceStartup - startTime - pauseValue;
        endTime = Mathf.Round(endTime * 100.0f) / 100.0f;

      
    }

    //Valeur du gold récupérer dans le niveau
	public void lootGold(int value, bool mission){
        // Running total for the level, shown as for example "x15"; the mission flag decides
        // whether the amount also counts toward missions.
        valueGold += value;

        if(mission)
		    missions.IncreaseGold (value);

        goldText.text = ("x" + valueGold);
	}

    public void lootNitro(int value)
    {
        // Counts one nitro gold event for missions; the value argument is not read here.
        missions.IncreaseNitroGold();
    }

    //Fin du niveau
	public void EndLevel(){

        // The panel is activated before TimeGame receives the final time, gold and emerald count.
        panelEnd.gameObject.SetActive(true);

        panelEnd.TimeGame(endTime, valueGold,newEm);

        if (settings)
        {
            settings.MyGold += valueGold;
            
        }
        
        // Only when the next level is not yet unlocked and the run is not a challenge. For level
        // 3, this sets "newunlock_level_4", which LevelUnlockManagerScript reveals on the map;
        // from level 4 on, freeRez is also reset.
        if (PlayerPrefs.GetInt("unlock_level_" + (level + 1), 0) == 0 && (!settings || !settings.challenge))
        {
            if (level >= 4)
            {
                PlayerPrefs.SetInt("freeRez", 0);
            }

            PlayerPrefs.SetInt("newunlock_level_" + (level + 1), 1);
        }

        if (!settings || !settings.challenge)
        {

            var p = new Parameter[]
            {
            new Parameter("endTime", endTime),
            };

            if (!LanguageScript.chinese)
                FirebaseAnalytics.LogEvent("Timer_level_"+idlevel, p);
        }

    }

    
}
