/*
 * A pickup that, on the first touch by an object tagged Player, hides its model, credits the bonus
 * to the level data and opens the matching bonus panel; Reset makes it collectable again.
 */
using UnityEngine;

// Objet bonus a ramasser (planeur, TNT, nitro)
public class ActivateBonusScript : MonoBehaviour
{
    public enum bonus
    {
        planeur,
        grounder,
        nitro
    }

    public bonus currBonus;
    public GameObject model;

    private LevelDataScript levelData;
    private PanelBonusManagerScript panelBonus;
    private bool taken;

    void Awake()
    {
        levelData = GameObject.Find("LevelData").GetComponent<LevelDataScript>();
        panelBonus = GameObject.Find("PanelBonus").GetComponent<PanelBonusManagerScript>();
    }

    void OnTriggerEnter(Collider other)
    {
        // The taken flag keeps a second contact from granting the bonus again before Reset is
        // called.
        if (taken || other.tag != "Player")
            return;

        taken = true;
        model.SetActive(false);
        levelData.GetBonus(currBonus);

        if (currBonus == bonus.planeur)
            panelBonus.ShowPlaneurPanel();
        else if (currBonus == bonus.grounder)
            panelBonus.ShowTntPanel();
        else
            panelBonus.ShowNitroPanel();
    }

    public void Reset()
    {
        taken = false;
        model.SetActive(true);
    }
}
