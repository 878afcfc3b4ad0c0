/*
 * Tracks progress in the current level on its three missions and marks each one done with a star,
 * a sound and a popup. Awake asks MissionsDataScript for the active scene's three slots. It flags
 * the matching mission booleans and goals, and fills reference so each mission type maps to its
 * slot. Start restores stars saved under PlayerPrefs keys level_<idlevel>_<slot>. The counter
 * methods add to their counts and most rerun RefreshMissions; noMonster and jump are judged only
 * by CheckAtEnd. ValideMissions records each slot once and does nothing in challenge mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsLevelScript : MonoBehaviour
{
    private AudioSource clipCompleted;

    [Tooltip("Mission : Ramassez votre poids en or")]
    public bool missionGold;
    public int nbrGoldGoal;
    public int currGold;

    [Tooltip("Mission : Trouvez les zones secrêtes à 2 reprises")]
    public bool missionZone;
    public int currZone;

    [Tooltip("Mission : Tuez 5 monstres")]
    public bool missionMonster;
    public int nbrMonsterGoal;
    public int currMonster;
    /// <summary>
    /// Counted apart from currMonster, but every kill check in this class adds the two together.
    /// </summary>
    [HideInInspector]
    public int currMonsterElement;

    [Tooltip("Mission : Terminez le niveau sans avoir tué de monstre")]
    public bool missionNoMonster;

    [Tooltip("Mission : Terminez le niveau en moins de (nbrJumpGoal) sauts")]
    public bool missionJump;
    public int nbrJumpGoal;
    public int currJump;

    [Tooltip("Mission : Planez 5 fois consécutivement")]
    public bool missionPlaneur;
    public int nbrCircleGoal;
    public int currCircle;

    [Tooltip("Mission : Faites exploser les monstre avec des bonus TNT")]
    public bool missionTNT;
    public int nbrTNTKill;
    public int currTNTKill;

    [Tooltip("Mission : Récupérez 5 pièces d'or pendant l'utilisation du Nitro")]
    public bool missionNitro;
    public int nbrNitroGold;
    public int currNitroGold;

    [Tooltip("Mission : Passez au travers du portail bonus")]
    public bool missionBox;
    public int nbrBoxGoal;
    public int currBox;

    public Animator[] animatorStars;
    public ParticleSystem[] explodeStarsParticles;
    public Image[] starsSprite;

    private Animator animatorPopUp;

    // reference
    [HideInInspector]
    public int[] reference;
    [HideInInspector]
    public int[] missionsValided;
    private MissionsDataScript missionData;
    private GameSettingsScript settings;

    private void Awake()
    {
        missionData = GameObject.Find("MissionsData").GetComponent<MissionsDataScript>();
        animatorPopUp = GameObject.Find("Missions_completed").GetComponent<Animator>();
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        ActivateMission();
        clipCompleted = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        // A stored 1 restores the star and marks the slot done; for example, key level_3_1 covers
        // slot 1 when idlevel is 3.
        if (PlayerPrefs.GetInt("level_" + LevelDataScript.idlevel + "_0", 0) == 1)
        {
            starsSprite[0].sprite = Resources.Load<Sprite>("stars");
            missionsValided[0] = 1;
        }
        if (PlayerPrefs.GetInt("level_" + LevelDataScript.idlevel + "_1", 0) == 1)
        {
            starsSprite[1].sprite = Resources.Load<Sprite>("stars");
            missionsValided[1] = 1;
        }
        if (PlayerPrefs.GetInt("level_" + LevelDataScript.idlevel + "_2", 0) == 1)
        {
            starsSprite[2].sprite = Resources.Load<Sprite>("stars");
            missionsValided[2] = 1;
        }
    }

    //Récupère les références au missions dans l'objet MissionsData
    private void ActivateMission()
    {
        // -1 makes MissionsDataScript choose the missions by the active scene name.
        int[] pos1 = missionData.GetBackMission(0, -1);
        int[] pos2 = missionData.GetBackMission(1, -1);
        int[] pos3 = missionData.GetBackMission(2, -1);

        // Maps type to slot: if slot 0 is gold (0) and slot 2 is tnt (7), then reference[0] is 0
        // and reference[7] is 2.
        reference[pos1[0]] = 0;
        reference[pos2[0]] = 1;
        reference[pos3[0]] = 2;

        DefineMissionAndValue(pos1);
        DefineMissionAndValue(pos2);
        DefineMissionAndValue(pos3);
    }

    private void DefineMissionAndValue(int[] oneMission)
    {
        // secret and noMonster take no goal value; their targets are fixed in the checks, at 2
        // zones and at zero kills.
        if (oneMission[0] == (int)MissionsDataScript.missions.gold)
        {
            missionGold = true;
            nbrGoldGoal = oneMission[1];
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.secret)
        {
            missionZone = true;
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.monster)
        {
            missionMonster = true;
            nbrMonsterGoal = oneMission[1];
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.noMonster)
        {
            missionNoMonster = true;
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.jump)
        {
            missionJump = true;
            nbrJumpGoal = oneMission[1];
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.box)
        {
            missionBox = true;
            nbrBoxGoal = oneMission[1];
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.plane)
        {
            missionPlaneur = true;
            nbrCircleGoal = oneMission[1];
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.tnt)
        {
            missionTNT = true;
            nbrTNTKill = oneMission[1];
        }
        else if (oneMission[0] == (int)MissionsDataScript.missions.nitro)
        {
            missionNitro = true;
            nbrNitroGold = oneMission[1];
        }
    }

    //Incrémente l'or
    public void IncreaseGold(int value)
    {
        currGold = currGold + value;
        RefreshMissions();
    }

    //Incrémente l'or pendant le Nitro
    public void IncreaseNitroGold()
    {
        currNitroGold = currNitroGold + 1;
        RefreshMissions();
    }

    //Incrémente le nombre de portail bonus
    public void IncreaseBox()
    {
        currBox = currBox + 1;
        RefreshMissions();
    }

    //Incrémente le nombre de zones secrètes
    public void FindSecretArea()
    {
        currZone = currZone + 1;
        // Capped at 2, the fixed target of the secret mission.
        if (currZone > 2)
            currZone = 2;

        RefreshMissions();
    }

    //Incrémente le nombre de saut (reset à chaque touche restart)
    public void CountJump()
    {
        // No RefreshMissions call here; the jump limit is judged only at the end.
        currJump = currJump + 1;
    }

    //Incrémente le nombre d'utilisation de planeur d'affilé
    public void IncreaseCircle()
    {
        currCircle = currCircle + 1;
        RefreshMissions();
    }

    //Appelé à chaque monstre dead (hors tnt)
    public void MonsterDead()
    {
        currMonster = currMonster + 1;
        RefreshMissions();
    }

    public void MonsterDeadElement()
    {
        currMonsterElement = currMonsterElement + 1;
        RefreshMissions();
    }

    //Appelé à chaque monstre dead (à cause d'une TNT)
    public void MonsterTNTDead()
    {
        currTNTKill = currTNTKill + 1;
        RefreshMissions();
    }

    //Valide la mission si les conditions sont remplie
    public void RefreshMissions()
    {
        // Every flagged goal is rechecked on each call, so a goal already met calls ValideMissions
        // again, and that call returns early through missionsValided.
        if (missionGold)
        {
            if (currGold >= nbrGoldGoal)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.gold]);
            }
        }
        if (missionZone)
        {
            if (currZone >= 2)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.secret]);
            }
        }
        if (missionMonster)
        {
            // For example, with a goal of 5, three normal kills plus two element kills validate
            // the slot.
            if ((currMonster + currMonsterElement) >= nbrMonsterGoal)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.monster]);
            }
        }
        if (missionBox)
        {
            if (currBox >= nbrBoxGoal)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.box]);
            }
        }
        if (missionPlaneur)
        {
            if (currCircle >= nbrCircleGoal)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.plane]);
            }
        }
        if (missionTNT)
        {
            if (currTNTKill >= nbrTNTKill)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.tnt]);
            }
        }
        if (missionNitro)
        {
            if (currNitroGold >= nbrNitroGold)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.nitro]);
            }
        }
    }

    //A chaque fois que le joueur touche devant
    public void ResetJump()
    {
        currJump = 0;
    }

    //Check après chaque trophé
    public void CheckAtEnd()
    {
        if (missionNoMonster)
        {
            if (currMonster + currMonsterElement == 0)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.noMonster]);
            }
        }
        if (missionJump)
        {
            // Passes at or under the goal: with a goal of 10, 10 jumps validate and 11 do not.
            if (currJump <= nbrJumpGoal)
            {
                ValideMissions(reference[(int)MissionsDataScript.missions.jump]);
            }
        }
    }

    //Valide la mission une fois que toutes les conditions sont remplies
    public void ValideMissions(int pos)
    {
        // In challenge mode nothing is recorded, so stars and PlayerPrefs stay as they were.
        if (settings.challenge)
            return;

        if (missionsValided[pos] == 1)
            return;

        if (clipCompleted)
            clipCompleted.Play();

        missionsValided[pos] = 1;

        // Same key format that Start reads, so the star comes back on the next load of this level.
        PlayerPrefs.SetInt("level_" + LevelDataScript.idlevel + "_" + pos, 1);
        starsSprite[pos].sprite = Resources.Load<Sprite>("stars");
        animatorStars[pos].Play("stars_popup");

        animatorPopUp.Play("missionsCompleted");
    }
}
