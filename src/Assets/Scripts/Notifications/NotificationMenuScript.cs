/*
 * Counts how many of the three bonuses (seagull, TNT, nitro) can be levelled up and shows that
 * number on a badge, hiding the badge when it is zero. It recounts when enabled and on every
 * GameSettingsScript.OnValueChange event while enabled, and unsubscribes on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationMenuScript : MonoBehaviour {
    public Text upgradeCards;
    public GameObject notifCard;

    private GameSettingsScript settings;

	// Use this for initialization
	void Awake () {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
	}

    void OnEnable()
    {
        GameSettingsScript.OnValueChange += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        GameSettingsScript.OnValueChange -= Refresh;
    }

    public void Refresh()
    {
        CheckCard();
    }

    void CheckCard()
    {
        int nbrCard = 0;

        // A bonus counts when its current amount reaches levelUpRef[level - 1] and it is below the
        // max level; level 1 reads index 0, so levels must start at 1.
        if (settings.GetCurrentSeagull() >= settings.levelUpRef[settings.MyLevelSeagull - 1] && settings.MyLevelSeagull < BonusSettingsScript.maxLevel)
            nbrCard++;
        if (settings.GetCurrentTNT() >= settings.levelUpRef[settings.MyLevelTNT - 1] && settings.MyLevelTNT < BonusSettingsScript.maxLevel)
            nbrCard++;
        if (settings.GetCurrentNitro() >= settings.levelUpRef[settings.MyLevelNitro - 1] && settings.MyLevelNitro < BonusSettingsScript.maxLevel)
            nbrCard++;

        if (nbrCard > 0)
        {
            notifCard.SetActive(true);
            upgradeCards.text = nbrCard + string.Empty;
        }
        else if (notifCard)
        {
            notifCard.SetActive(false);
        }
    }

	void Start () {
	}

    void Update()
    {
    }
}
