/*
 * Offers the dead player a revive at the last ground position or a level restart; isShow mirrors
 * whether the panel is open, and both choices close it before acting on the player.
 */
using UnityEngine;

// Panneau de resurrection : revivre la ou Voulpy est tombe, ou recommencer le niveau
public class PanelRezScript : MonoBehaviour
{
    public static bool isShow;

    public GameObject mainGO;
    public int price = 5;

    private LevelDataScript levelData;
    private PlayerController playerController;
    private BoostScript boostScript;
    private GameSettingsScript settings;

    void Awake()
    {
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        playerController = GameObject.Find("Voulpy").GetComponent<PlayerController>();
        boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
    }

    public void Show()
    {
        mainGO.SetActive(true);
        isShow = true;
    }

    public void CancelAll()
    {
        mainGO.SetActive(false);
        isShow = false;
    }

    // gratuit tant que freeRez vaut 1, ensuite payant en emeraudes
    public void Revive()
    {
        // freeRez defaults to 1, so nothing is charged until it is stored as 0; after that a
        // revive costs price emeralds, e.g. 5, and with fewer the method returns and the panel
        // stays open.
        if (PlayerPrefs.GetInt("freeRez", 1) == 0)
        {
            if (settings.MyDiamond < price)
                return;
            settings.MyDiamond -= price;
        }

        CancelAll();
        playerController.Revive();
    }

    public void Restart()
    {
        CancelAll();
        levelData.ValidDeath();
        playerController.ResetFromPause();
        boostScript.ResetBoost();
    }
}
