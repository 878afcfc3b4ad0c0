/*
 * Keeps one settings object alive across scene loads. Awake loads the player's gold, diamonds,
 * lives, bonus counts and bonus levels from ObscuredPrefs, using built-in defaults for missing
 * keys. Every public setter except MyMedalGold writes its value back under the key Awake reads,
 * and every setter raises OnValueChange so listeners can refresh. Each time the "menu" scene
 * loads, medal and star totals are reset and recounted from PlayerPrefs, and the star total can
 * unlock Google Play achievements. The GetCurrent methods report a bonus count relative to its
 * level by subtracting the levelUpRef entries of all earlier levels.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameSettingsScript : MonoBehaviour
{

    public int lastLevel;
    /// <summary>
    /// Static, so it is shared by every instance: the first Awake claims it and any later copy
    /// destroys itself.
    /// </summary>
    private static bool exist = false;
    public delegate void RefreshValue();
    /// <summary>
    /// Setters invoke this event without a null check, so Awake subscribes the empty NoNull handler
    /// to keep it from being null.
    /// </summary>
    public static event RefreshValue OnValueChange;

    private int gold,diamond;
    public int life;
    private int shield,sleep,speed;
    private int seagull = 1, TNT = 1, nitro = 1;
    private int levelSeagull = 1, levelTNT = 1, levelNitro =1;
    public int medalGold;
    public int stars;
    /// <summary>
    /// allLevelBefore reads indices 0 to level-2, so this array needs at least one entry fewer than
    /// the highest bonus level reached.
    /// </summary>
    public int[] levelUpRef;
    private MedalReferenceScript medalReference;
    private GooglePlayGamesScript googlePlay;
    public bool challenge = false;
    // Use this for initialization



    // Awake function from Unity's MonoBehavior

    void Awake()
    {

        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(this);
        } else
        {
            // The duplicate returns here, so it never subscribes NoNull or reads prefs, and the
            // static event gets that handler only once.
            DestroyImmediate(this.gameObject);
            return;
        }


        OnValueChange += NoNull;

       // Defaults apply only when a key is absent, so a fresh install starts with 200 gold, 10
       // diamonds and 20 lives.
       gold = ObscuredPrefs.GetInt("mygold",200);
       diamond = ObscuredPrefs.GetInt("mydiamond", 10);
       life = ObscuredPrefs.GetInt("mylife", 20);

       seagull = ObscuredPrefs.GetInt("mySeagull",1);
       TNT = ObscuredPrefs.GetInt("myTNT", 1);
       nitro = ObscuredPrefs.GetInt("myNitro", 1);


        shield = ObscuredPrefs.GetInt("nbrShield",3);
        sleep = ObscuredPrefs.GetInt("nbrRemoveMonster", 3);
        speed = ObscuredPrefs.GetInt("nbrSpeed",3);

        levelSeagull = ObscuredPrefs.GetInt("levelSeagull", 1);
        levelTNT = ObscuredPrefs.GetInt("levelTNT", 1);
        levelNitro = ObscuredPrefs.GetInt("levelNitro", 1);

        // googlePlay stays null when no such object exists, and CountStars checks for that before
        // unlocking achievements.
        if (GameObject.Find("GooglePlayGames"))
        {
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
        }

    }

    void Start()
    {
       
    }

    // When the user pauses the game
    void OnApplicationPause(bool paused)
    {
        if (paused) { 

        }
    }

    public int GetCurrentSeagull()
    {
        if (MyLevelSeagull == 1) {
            return seagull;
        } else
        {
            
            // Example: with levelUpRef {5, 10, ...}, level 3 and seagull 20, the result is 20 - (5
            // + 10) = 5.
            return seagull - allLevelBefore(MyLevelSeagull);
        }
    }

    public int GetCurrentTNT()
    {
        if (MyLevelTNT == 1)
        {
            return MyTNT;
        }
        else
        {
            return MyTNT - allLevelBefore(MyLevelTNT);
        }
    }

    public int GetCurrentNitro()
    {
        if (MyLevelNitro == 1)
        {
            return MyNitro ;
        }
        else
        {
            return MyNitro - allLevelBefore(MyLevelNitro);
        }
    }

    private int allLevelBefore(int maxLevel)
    {
        int total = 0;
        // Runs maxLevel-1 times, so level 1 or lower gives 0, the same value the level-1 branches
        // return directly.
        for (int i = 0; i < maxLevel - 1; i++)
        {
            total += levelUpRef[i];
        }
        return total;
       
    }

    private void NoNull()
    {
     
    }

    /// <summary>
    /// The sceneLoaded subscription is added and removed in matching enable and disable callbacks,
    /// so handlers do not pile up.
    /// </summary>
    void OnEnable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "menu")
        {
            // The totals must be zeroed first because both counters only increment. Each
            // assignment also raises OnValueChange, and the star setter saves too.
            MyMedalGold = 0;
            MyStars = 0;
            CountMedal();
            CountStars();
        }
    }

    void CountMedal()
    {

        // The menu scene must contain an object named "MedalReference".
        medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
        // Scans levels 1 to 99 and stops at the first level with no timer array. A level with no
        // saved record reads as -1 and is skipped. A record at or below medalTime[2] counts as
        // gold.
        for (int i = 1; i < 100; i++)
        {

            float tmpTime = PlayerPrefs.GetFloat("best_record" + i, -1);
            int[] medalTime = medalReference.GetTimer(i);
            if (medalTime == null)
            {
                break;
            }
            if (tmpTime != -1 && tmpTime <= medalTime[2]) {
                MyMedalGold++;
            }
        }
    }

    void CountStars()
    {

        int stage = 0;
        // Decrementing i and re-incrementing it only when stage reaches 3 visits every level three
        // times. The keys go level_1_0, level_1_1, level_1_2, level_2_0 and so on up to
        // level_27_2, which is 81 keys. Each key equal to 1 adds a star.
        for (int i = 1; i < 28; i++)
        {
            if (PlayerPrefs.GetInt("level_" + i + "_" + stage, 0) == 1)
            {
                MyStars++;
            }
            stage++;
            i--;
            if (stage == 3)
            {
                i++;
                stage = 0;
            }

        }

        // Thresholds of 3, 50 and 100 stars are checked on every menu load, so reached
        // achievements are requested again each time.
        if (googlePlay)
        {
            if (MyStars >= 3)
            {
                googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.stars_3);
            }
            if (MyStars >= 50)
            {
                googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.stars_50);
            }
            if (MyStars >= 100)
            {
                googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.stars_100);
            }
        }



    }


    /// <summary>
    /// Unlike the other setters, this one does not persist the value, since medals are recomputed
    /// from records on each menu load.
    /// </summary>
    public int MyMedalGold
    {
        get
        {
            return medalGold;
        }
        set
        {
            medalGold = value;
            OnValueChange();
        }
    }

    public int MyStars
    {
        get
        {
            return stars;
        }
        set
        {
            stars = value;
            ObscuredPrefs.SetInt("stars", stars);
            OnValueChange();
        }
    }

    /// <summary>
    /// This setter and the ones below share one pattern: store the field, save it under the same
    /// key Awake reads, then notify listeners.
    /// </summary>
    public int MyGold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            ObscuredPrefs.SetInt("mygold", gold);
            OnValueChange();
        }
    }

    public int MyDiamond
    {
        get
        {
            return diamond;
        }
        set
        {
            diamond = value;
            ObscuredPrefs.SetInt("mydiamond", diamond);
            OnValueChange();
        }
    }

    public int MyLife
    {
        get
        {
            return life;
        }
        set
        {
            life = value;
            ObscuredPrefs.SetInt("mylife", life);
            OnValueChange();
        }
    }

    public int MySeagull
    {
        get
        {
            return seagull;
        }
        set
        {
            seagull = value;
            ObscuredPrefs.SetInt("mySeagull", seagull);
            OnValueChange();
        }
    }

    public int MyTNT
    {
        get
        {
            return TNT;
        }
        set
        {
            TNT = value;
            ObscuredPrefs.SetInt("myTNT", TNT);
            OnValueChange();
        }
    }

    public int MyNitro
    {
        get
        {
            return nitro;
        }
        set
        {
            nitro = value;
            ObscuredPrefs.SetInt("myNitro", nitro);
            OnValueChange();
        }
    }

    public int MyShield
    {
        get
        {
            return shield;
        }
        set
        {
            shield = value;
            ObscuredPrefs.SetInt("nbrShield", shield);
            OnValueChange();
        }
    }

    public int MySleep
    {
        get
        {
            return sleep;
        }
        set
        {
            sleep = value;
            // The saved key differs from the property name, and Awake reads this same key.
            ObscuredPrefs.SetInt("nbrRemoveMonster", sleep);
            OnValueChange();
        }
    }

    public int MySpeed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
            ObscuredPrefs.SetInt("nbrSpeed", speed);
            OnValueChange();
        }
    }

    /// <summary>
    /// Changing a bonus level changes how many levelUpRef entries GetCurrentSeagull subtracts.
    /// </summary>
    public int MyLevelSeagull
    {
        get
        {
            return levelSeagull;
        }
        set
        {
            levelSeagull = value;
            ObscuredPrefs.SetInt("levelSeagull", levelSeagull);
            OnValueChange();
        }
    }

    public int MyLevelTNT
    {
        get
        {
            return levelTNT;
        }
        set
        {
            levelTNT = value;
            ObscuredPrefs.SetInt("levelTNT", levelTNT);
            OnValueChange();
        }
    }

    public int MyLevelNitro
    {
        get
        {
            return levelNitro;
        }
        set
        {
            levelNitro = value;
            ObscuredPrefs.SetInt("levelNitro", levelNitro);
            OnValueChange();
        }
    }
}
