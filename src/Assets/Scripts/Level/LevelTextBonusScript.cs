/*
 * Shows the current upgrade level of one bonus as a label. Awake caches the settings component and
 * the Text. OnEnable subscribes to the static GameSettingsScript.OnValueChange event and refreshes
 * at once, and OnDisable unsubscribes so a disabled label stops updating.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTextBonusScript : MonoBehaviour {


    public enum bonus {fly, tnt, nitro};
    public bonus currBonus;

    private GameSettingsScript settings;
    private Text myText;

    void Awake()
    {

        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

        myText = GetComponent<Text>();
    }

    void OnEnable()
    {
        
        GameSettingsScript.OnValueChange += ChangeLevel;
        ChangeLevel();

    }

    void OnDisable()
    {

        GameSettingsScript.OnValueChange -= ChangeLevel;

    }

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Builds the uppercase label from localized string 7, a space and the level field that matches
    /// currBonus.
    /// </summary>
    public void ChangeLevel()
    {
        if (currBonus == bonus.fly)
            myText.text = (LanguageScript.get_string(7) + " " + settings.MyLevelSeagull).ToUpper();
        if (currBonus == bonus.tnt)
            myText.text = (LanguageScript.get_string(7) + " " + settings.MyLevelTNT).ToUpper();
        if (currBonus == bonus.nitro)
            myText.text = (LanguageScript.get_string(7) + " " + settings.MyLevelNitro).ToUpper();
    }
}
