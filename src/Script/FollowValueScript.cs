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
        GameSettingsScript.OnValueChange +=
            new GameSettingsScript.RefreshValue(ChangeText);
        ChangeText();
    }

    void OnDisable() {
        GameSettingsScript.OnValueChange -=
            new GameSettingsScript.RefreshValue(ChangeText);

    }

    public void ChangeText() {

        int text = 0;
        if (myType == type.gold) {
            text = settings.MyGold;
        }
        else if (myType == type.diamond) {
            text = settings.MyDiamond;
        }
        else if (myType == type.life) {
            text = settings.MyLife;
        }
        else if (myType == type.stars) {
            text = settings.MyStars;
        }
        else if (myType == type.medalGold) {
            text = settings.MyMedalGold;
        }

        myText.text = text + string.Empty;

        if (!string.IsNullOrEmpty(addString))
            myText.text += addString;

        if (isTarget && text >= target)
        {
            validIcon.enabled = true;
            myText.text = string.Empty;
        }
        else if (isTarget)
            validIcon.enabled = false;

    }
}
