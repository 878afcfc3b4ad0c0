/*
 * Shows a one-time boost tutorial popup when level 2 starts. Closing it stores tutolevel2 = 1 so
 * it is skipped afterwards, then hands over to BoostScript.ShowFromTuto.
 */
using UnityEngine;

public class PanelTutoBoostScript : MonoBehaviour
{
    public GameObject mainGO;
    private Animator myAnimator;
    private LevelDataScript levelData;
    private BoostScript boostScript;

    void Awake()
    {
        myAnimator = mainGO.GetComponent<Animator>();
        // These lookups by scene object name throw if no LevelData or Boost object is active.
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        boostScript = GameObject.Find("Boost").GetComponent<BoostScript>();
    }

    void Start()
    {
        if (levelData.level == 2 && PlayerPrefs.GetInt("tutolevel2") == 0)
        {
            Show();
        }
    }

    public void Show()
    {
        myAnimator.Play("popUpPanelUpgrade", 0, 0);
        mainGO.SetActive(true);
    }

    public void Close()
    {
        PlayerPrefs.SetInt("tutolevel2", 1);
        boostScript.ShowFromTuto();
        mainGO.SetActive(false);
    }
}
