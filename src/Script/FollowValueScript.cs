/*
 * Shows one GameSettingsScript value, chosen by myType, in a UI Text, and refreshes it whenever
 * OnValueChange fires while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowValueScript : MonoBehaviour {
    public enum type { 
        gold,
        diamond,
        life,
        stars,
        medalGold
    }

    public type myType;

    public string addString;
    public bool isTarget;
    public int target;
    public Color targetColor;

    public Image validIcon;

    private Text myText;

    void Awake() {
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
        myText = GetComponent<Text>();
    }

    void Start () {
    }

    private GameSettingsScript settings;

    void OnEnable() {
        // Subscribes and redraws at once; Awake has already set settings by the time OnEnable
        // runs.
        GameSettingsScript.OnValueChange +=
            new GameSettingsScript.RefreshValue(ChangeText);
        ChangeText();
    }

    void OnDisable() {
        // Removing a newly created delegate works because delegates with the same method and
        // target compare equal.
        GameSettingsScript.OnValueChange -=
            new GameSettingsScript.RefreshValue(ChangeText);

    }

    public void ChangeText() {

        int value = 0;
        if (myType == type.gold) {
            value = settings.MyGold;
        }
        else if (myType == type.diamond) {
            value = settings.MyDiamond;
        }
        else if (myType == type.life) {
            value = settings.MyLife;
        }
        else if (myType == type.stars) {
            value = settings.MyStars;
        }
        else if (myType == type.medalGold) {
            value = settings.MyMedalGold;
        }

        myText.text = value + string.Empty;

        if (!string.IsNullOrEmpty(addString))
            myText.text += addString;

        // When the target is reached, the icon replaces the number: with target 3 and value 3, the
        // text is emptied and validIcon is shown.
        if (isTarget && value >= target)
        {
            validIcon.enabled = true;
            myText.text = string.Empty;
        }
        else if (isTarget)
            validIcon.enabled = false;

    }
}
