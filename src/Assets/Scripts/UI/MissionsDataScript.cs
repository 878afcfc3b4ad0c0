/*
 * Holds, for each level, the mission type and target value of each mission slot, and answers which
 * mission sits in a slot together with the player's current progress on it. The first instance to
 * wake is kept across scene loads, and any later copy destroys itself through the static exist
 * flag. GetBackMission picks the level_N and value_N pair by scene name, or by currLevel when that
 * is not -1. It returns mission type, target and progress, and reads progress from the
 * MissionsLevelScript on the object named Missions, which is looked up again on every query.
 */
using UnityEngine;

public class MissionsDataScript : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and outlives scene loads; once set, each later
    /// copy is destroyed.
    /// </summary>
    static bool exist = false;

    /// <summary>
    /// level_N gives the mission type per slot and value_N the matching target at the same index;
    /// both are read at pos, so each needs an entry for every slot queried.
    /// </summary>
    public missions[] level_1;
    public int[] value_1;
    public missions[] level_2;
    public int[] value_2;
    public missions[] level_3;
    public int[] value_3;
    public missions[] level_4;
    public int[] value_4;
    public missions[] level_5;
    public int[] value_5;
    public missions[] level_6;
    public int[] value_6;
    public missions[] level_7;
    public int[] value_7;
    public missions[] level_8;
    public int[] value_8;
    public missions[] level_9;
    public int[] value_9;
    public missions[] level_10;
    public int[] value_10;
    public missions[] level_11;
    public int[] value_11;
    public missions[] level_12;
    public int[] value_12;
    public missions[] level_13;
    public int[] value_13;
    public missions[] level_14;
    public int[] value_14;
    public missions[] level_15;
    public int[] value_15;
    public missions[] level_16;
    public int[] value_16;

    public string[] textMissions;

    [HideInInspector]
    public MissionsLevelScript missionsLevel;

    /// <summary>
    /// The numeric values of these members are passed around as ints and used as indexes into
    /// MissionsLevelScript.reference, so reordering or inserting members changes those meanings.
    /// </summary>
    public enum missions
    {
        gold,
        secret,
        monster,
        noMonster,
        jump,
        box,
        plane,
        tnt,
        nitro
    }

    private void Awake()
    {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // The return keeps the destroyed copy from loading the mission texts.
            DestroyImmediate(gameObject);
            return;
        }

        // Nine entries, the same count as the missions members.
        textMissions = new string[9];
        textMissions[0] = LanguageScript.get_string(9);
        textMissions[1] = LanguageScript.get_string(10);
        textMissions[2] = LanguageScript.get_string(11);
        textMissions[3] = LanguageScript.get_string(12);
        textMissions[4] = LanguageScript.get_string(13);
        textMissions[5] = LanguageScript.get_string(14);
        textMissions[6] = LanguageScript.get_string(15);
        textMissions[7] = LanguageScript.get_string(16);
        textMissions[8] = LanguageScript.get_string(17);
    }

    // Use this for initialization
    void Start()
    {
        RefreshReference();
    }

    #region Gestion across scene
    void OnLevelFinishedLoading(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        RefreshReference();
    }
    #endregion

    public int[] GetBackMission(int pos, int currLevel)
    {
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // -1 means use the active scene; any other value forces that level number, for example
        // currLevel 3 reads level_3 and value_3.
        if (currLevel != -1)
        {
            sceneName = "level_" + currLevel;
        }
        // Two scene names share the level_1 data and two share the level_4 data; a name matching
        // no branch returns null.
        if (sceneName == "level_1" || sceneName == "level_base")
        {
            return GetBackOneMission(level_1, value_1, pos);
        }
        else if (sceneName == "level_2")
        {
            return GetBackOneMission(level_2, value_2, pos);
        }
        else if (sceneName == "level_3")
        {
            return GetBackOneMission(level_3, value_3, pos);
        }
        else if (sceneName == "level_4" || sceneName == "level_4 - Copy")
        {
            return GetBackOneMission(level_4, value_4, pos);
        }
        else if (sceneName == "level_5")
        {
            return GetBackOneMission(level_5, value_5, pos);
        }
        else if (sceneName == "level_6")
        {
            return GetBackOneMission(level_6, value_6, pos);
        }
        else if (sceneName == "level_7")
        {
            return GetBackOneMission(level_7, value_7, pos);
        }
        else if (sceneName == "level_8")
        {
            return GetBackOneMission(level_8, value_8, pos);
        }
        else if (sceneName == "level_9")
        {
            return GetBackOneMission(level_9, value_9, pos);
        }
        else if (sceneName == "level_10")
        {
            return GetBackOneMission(level_10, value_10, pos);
        }
        else if (sceneName == "level_11")
        {
            return GetBackOneMission(level_11, value_11, pos);
        }
        else if (sceneName == "level_12")
        {
            return GetBackOneMission(level_12, value_12, pos);
        }
        else if (sceneName == "level_13")
        {
            return GetBackOneMission(level_13, value_13, pos);
        }
        else if (sceneName == "level_14")
        {
            return GetBackOneMission(level_14, value_14, pos);
        }
        else if (sceneName == "level_15")
        {
            return GetBackOneMission(level_15, value_15, pos);
        }
        else if (sceneName == "level_16")
        {
            return GetBackOneMission(level_16, value_16, pos);
        }
        else
        {
            return null;
        }
    }

    private int[] GetBackOneMission(missions[] currMissions, int[] currValue, int pos)
    {
        // Result layout is {mission as int, target, progress}. For example, if level_2[1] is jump,
        // value_2[1] is 10 and 4 jumps are counted, pos 1 yields {4, 10, 4}, jump being member 4.
        int[] backIntTab = new int[3];
        backIntTab[0] = (int)currMissions[pos];
        backIntTab[1] = currValue[pos];
        backIntTab[2] = GetBackValuePlayer(currMissions[pos]);

        return backIntTab;
    }

    private int GetBackValuePlayer(missions currMission)
    {
        // The reference is refreshed on every query, and the result is 0 when no Missions object
        // is in the scene.
        RefreshReference();
        if (!GameObject.Find("Missions"))
        {
            return 0;
        }
        if (currMission == missions.box)
        {
            return missionsLevel.currBox;
        }
        else if (currMission == missions.gold)
        {
            return missionsLevel.currGold;
        }
        else if (currMission == missions.jump)
        {
            return missionsLevel.currJump;
        }
        else if (currMission == missions.monster)
        {
            // Both kill counters are summed, the same total that MissionsLevelScript checks for
            // the monster goal.
            return missionsLevel.currMonster + missionsLevel.currMonsterElement;
        }
        else if (currMission == missions.nitro)
        {
            return missionsLevel.currNitroGold;
        }
        else if (currMission == missions.noMonster)
        {
            // noMonster reports the same kill total; it succeeds only while this stays 0.
            return missionsLevel.currMonster + missionsLevel.currMonsterElement;
        }
        else if (currMission == missions.plane)
        {
            return missionsLevel.currCircle;
        }
        else if (currMission == missions.secret)
        {
            return missionsLevel.currZone;
        }
        else if (currMission == missions.tnt)
        {
            return missionsLevel.currTNTKill;
        }
        else
        {
            return 0;
        }
    }

    private void RefreshReference()
    {
        // When no Missions object exists, the previous reference is kept unchanged.
        if (GameObject.Find("Missions"))
            missionsLevel = GameObject.Find("Missions").GetComponent<MissionsLevelScript>();
    }
}
