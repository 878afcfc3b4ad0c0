/*
 * In Awake, chooses this level's medal sprite by comparing the best time stored in PlayerPrefs
 * with MedalReferenceScript's thresholds, where a lower time earns a better medal.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalMenuScript : MonoBehaviour {

    public int level;
    public WorldMenuLevelScript worldMenu;
    private Image myImage;
    public Color[] colors;
    private MedalReferenceScript medalReference;

	void Awake () {
        level = worldMenu.level;

        // -1 means no record, and the image is then left as set in the scene.
        float value = PlayerPrefs.GetFloat("best_record"+level, -1);

        medalReference = GameObject.Find("MedalReference").GetComponent<MedalReferenceScript>();
        myImage = gameObject.GetComponent<Image>();

        int[] medalTime = medalReference.GetTimer(level);
        if (value != -1)
        {
            myImage.color = colors[1];
            // Example: thresholds [1] = 60 and [2] = 45 with a record of 50 load "medaille fer".
            if (value <= medalTime[2])
                myImage.sprite = Resources.Load<Sprite>("icon_gold");
            else if (value <= medalTime[1])
                myImage.sprite = Resources.Load<Sprite>("medaille fer");
            else
                myImage.sprite = Resources.Load<Sprite>("medaille bois");
        }
        
    }

    /// <summary>
    /// Shows the gold icon tinted with colors[0].
    /// </summary>
    void GreyImage()
    {
        myImage.sprite = Resources.Load<Sprite>("icon_gold");
        myImage.color = colors[0];
    }
}
