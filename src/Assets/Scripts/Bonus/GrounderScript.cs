/*
 * Runs the TNT bonus timer on the player: the duration is read once in Awake from the bonus
 * settings for the owned TNT level, GetGrounder turns the player's activeGrounder flag on and
 * schedules its removal, and Reset re-arms the TNT pickup, then clears the effect at once.
 */
using UnityEngine;

// Bonus TNT : Voulpy fait exploser les monstres pendant la duree du bonus
public class GrounderScript : MonoBehaviour
{
    private LevelDataScript levelData;
    private PlayerController playerController;
    private ActivateBonusScript activateBonusScript;
    private BonusSettingsScript bonusSettings;
    private float maxTimeGrounder;

    void Awake()
    {
        if (GameObject.Find("LevelData"))
            levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();

        playerController = gameObject.GetComponent<PlayerController>();

        bonusSettings = GameObject.Find("BonusSettings").GetComponent<BonusSettingsScript>();
        if (GameObject.Find("BonusTNT"))
            activateBonusScript = GameObject.Find("BonusTNT").GetComponentInChildren<ActivateBonusScript>();

        maxTimeGrounder = bonusSettings.GetCurrDuration(BonusSettingsScript.bonus.tnt);
    }

    public void GetGrounder()
    {
        // Cancelling first restarts the countdown, so a second pickup gives a full new duration
        // instead of ending with the first timer.
        CancelInvoke("RemoveGrounder");
        playerController.activeGrounder = true;
        Invoke("RemoveGrounder", maxTimeGrounder);
    }

    public void Reset()
    {
        if (activateBonusScript)
            activateBonusScript.Reset();
        RemoveGrounder();
    }

    void RemoveGrounder()
    {
        CancelInvoke("RemoveGrounder");
        playerController.activeGrounder = false;
        levelData.RemoveGrounder();
    }
}
