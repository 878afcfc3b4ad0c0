/*
 * Decides which level buttons on the map are open, using the PlayerPrefs keys unlock_level_N
 * (already open), newunlock_level_N (earned, not yet revealed) and force_unlock_N. Every fourth
 * level is a boss level and opens only when gold medals and stars meet the bossMM thresholds, or
 * when it is forced. CheckAvailability shows open levels at once, and promotes newly earned ones
 * to unlock_level_N and reveals them with sound and animation after half a second. The count of
 * open levels then chooses which unlock button is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUnlockManagerScript : MonoBehaviour {
    public GameObject[] infoLevel;
    public Image[] iconLevel;
    public Button[] buttonLevel;
    public Animator[] infoAnim;
    public GameObject[] infoBoss;
    /// <summary>
    /// Thresholds in pairs per boss: even index is the minimum gold medals, odd index the minimum
    /// stars, for levels 4, 8, 12 and 16 in order.
    /// </summary>
    public int[] bossMM;

    public AudioSource clipUnlock;

    private int lastPos;
    private GameSettingsScript settings;
    public MenuManagerScript menuManager;
    public Animator debug;

    public PanelRateScript panelRate;
    public GameObject[] buttonsUnlock;

    private GooglePlayGamesScript googlePlay;
    void Awake()
    {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        if (GameObject.Find("GooglePlayGames"))
            googlePlay = GameObject.Find("GooglePlayGames").GetComponent<GooglePlayGamesScript>();
    }
    // Use this for initialization
    void Start () {
        CheckAvailability();
    }

    /// <summary>
    /// Sets both keys so the next check treats the level as newly earned and skips the boss
    /// requirement.
    /// </summary>
    public void ForceUnlock(int value)
    {
        PlayerPrefs.SetInt("force_unlock_" + value, 1);
        PlayerPrefs.SetInt("newunlock_level_" + value, 1);
        CheckAvailability();
    }

    private void CheckAvailability()
    {
        int widthUnlock = 0;

        // Level 1 is always marked open.
        PlayerPrefs.SetInt("unlock_level_" + 1, 1);


        // Rebuilt from infoLevel on each check, replacing any inspector value.
        infoAnim = new Animator[infoLevel.Length];
        for (int x = 0; x < infoLevel.Length; x++)
        {
            infoAnim[x] = infoLevel[x].GetComponent<Animator>();
        }

        // Index i is zero-based, so the level number is i + 1.
        for (int i = 0; i < infoLevel.Length; i++)
        {
            
            if (PlayerPrefs.GetInt("unlock_level_" + (i + 1),0) == 1)
            {
                // Boss levels count as open only while their requirement holds or they are forced.
                if (((i + 1) % 4) == 0)
                {
                    if(CheckBossLevel(i+1) || PlayerPrefs.GetInt("force_unlock_"+(i+1),0)==1)
                    {
                        widthUnlock++;
                        alreadyUnlock(i);
                    }
                }

                if (((i + 1) % 4) != 0)
                {
                    widthUnlock++;
                    alreadyUnlock(i);
                }

            }
            else if (PlayerPrefs.GetInt("newunlock_level_" + (i + 1), 0) == 1)
            {


                // Newly earned boss level, revealed only when its requirement holds or it is
                // forced; the map is scrolled to it.
                if (((i + 1) % 4) == 0)
                {
                    if(CheckBossLevel(i+1) || PlayerPrefs.GetInt("force_unlock_" + (i + 1), 0) == 1)
                    {
                        widthUnlock++;
                        lastPos = i;
                        menuManager.PosContentMap(i);
                        // Invoke fires half a second later and reads lastPos then, so it uses the
                        // last index set by this loop.
                        Invoke("JustUnlock", 0.5f);
                        PlayerPrefs.SetInt("unlock_level_" + (i + 1), 1);
                    }
                }

                if (((i + 1) % 4) != 0)
                {
                    widthUnlock++;

                    // Index 2 (level 3) always shows the rate panel. Indexes 4, 8 and 12 (levels
                    // 5, 9 and 13) unlock a world achievement when Google Play is present, and
                    // show the rate panel only if rateLater is 1.
                    if (i == 2)
                    {
                        panelRate.Show();
                    }
                    if (i == 4)
                    {
                        if (googlePlay)
                            googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.first_world);
                        PlayerPrefs.SetInt("freeRez", 0);
                        if(PlayerPrefs.GetInt("rateLater", 0) == 1)
                        {
                            panelRate.Show();
                        }
                    }
                    if (i == 8)
                    {
                        if (googlePlay)
                            googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.second_world);
                        if(PlayerPrefs.GetInt("rateLater", 0)==1)
                        {
                            panelRate.Show();
                        }
                    }
                    if (i == 12)
                    {
                        if (googlePlay)
                            googlePlay.UnlockAchievement(GooglePlayGamesScript.achievements.third_world);
                        if(PlayerPrefs.GetInt("rateLater", 0) == 1)
                        {
                            panelRate.Show();
                        }
                    }

                    lastPos = i;
                    Invoke("JustUnlock", 0.5F);
                    // Promoting the key makes later checks take the already-open path with no
                    // animation.
                    PlayerPrefs.SetInt("unlock_level_" + (i + 1), 1);
                }



            }

        }

        // Two open levels select buttonsUnlock[0], five select [3]; fewer than two leaves the
        // buttons as they are.
        DefineUnlockButton(widthUnlock - 2);
    }

    private void DefineUnlockButton(int value)
    {
        if (value < 0)
            return;

        // All buttons are hidden first; a value past the array leaves every one hidden.
        foreach(GameObject curr in buttonsUnlock)
        {
            curr.SetActive(false);
        }

        if (value < buttonsUnlock.Length)
            buttonsUnlock[value].SetActive(true);
    }

    /// <summary>
    /// Example: level 8 opens when MyMedalGold is at least bossMM[2] and MyStars at least
    /// bossMM[3]. Any level other than 4, 8, 12 or 16 returns false.
    /// </summary>
    private bool CheckBossLevel(int level)
    {
        if (level == 4 && bossMM[0] <= settings.MyMedalGold && bossMM[1] <= settings.MyStars)
            return true;
        if (level == 8 && bossMM[2] <= settings.MyMedalGold && bossMM[3] <= settings.MyStars)
            return true;
        if (level == 12 && bossMM[4] <= settings.MyMedalGold && bossMM[5] <= settings.MyStars)
            return true;
        if (level == 16 && bossMM[6] <= settings.MyMedalGold && bossMM[7] <= settings.MyStars)
            return true;

        return false;
    }

    /// <summary>
    /// Shows the level with no animation. For a boss level, index p = 7 hides infoBoss[1].
    /// </summary>
    void alreadyUnlock(int p)
    {
        infoLevel[p].SetActive(true);
        iconLevel[p].material = null;
        buttonLevel[p].enabled = true;
        infoAnim[p].enabled = false;
        if (((p + 1) % 4) == 0)
            infoBoss[((p + 1) / 4)-1].SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke. Boss levels also enable the "unlock" animator under their
    /// button, which is kept in debug.
    /// </summary>
    void JustUnlock()
    {
        if (((lastPos + 1) % 4) == 0)
        {
            debug = buttonLevel[lastPos].transform.Find("unlock").GetComponent<Animator>();
            debug.enabled = true;
        }
        clipUnlock.Play();

        infoLevel[lastPos].SetActive(true);
        iconLevel[lastPos].material = null;
        buttonLevel[lastPos].enabled = true;
        infoAnim[lastPos].Play("infoLevelSpawn");
    }
}
