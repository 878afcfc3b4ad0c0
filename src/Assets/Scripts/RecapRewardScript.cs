/*
 * Shows one slot of the end-of-level reward recap. A caller first stores the content with
 * PreparElement (a loot kind and an amount) or PreparSkins (a sprite name, a star index and an
 * amount). Show then picks which child group to activate, sets the icon and the amount text, and
 * plays the pop-up animation. The flag set by PreparSkins takes priority over the stored loot
 * kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecapRewardScript : MonoBehaviour {

    public enum loot { gold, emerald, life, 
        fly, tnt, nitro,
        shield, sleep, speed }

    public GameObject BBGo;
    public GameObject resourceGo;
    public GameObject skins;

    public Image BBimage;
    public Text TextQuantity;

    public Image iconResource;
    public Image iconSkins;

    public GameObject[] starsSkins;

    private Animator myAnimator;

    private loot currLoot;
    private int quantity;
    private bool isSkins;


	void Awake () {
        myAnimator = GetComponent<Animator>();
	}
	

	void Start () {
	
	}


    public void PreparElement(loot newLoot, int newQuantity)
    {
        currLoot = newLoot;
        quantity = newQuantity;
    }

    /// <summary>
    /// Activates starsSkins[stars], so stars must be a valid index into that array. The skin sprite
    /// is loaded by name from a Resources folder.
    /// </summary>
    public void PreparSkins(string skins, int stars, int newQuantity)
    {
        isSkins = true;
        iconSkins.sprite = Resources.Load<Sprite>(skins);
        starsSkins[stars].SetActive(true);
        quantity = newQuantity;
    }

    public void Show()
    {
        // This is the default text, used for gold, emerald, life, shield, sleep and speed; a
        // quantity of 20 gives "+20". The fly, tnt and nitro branches overwrite it with an "x"
        // prefix, so 3 becomes "x3".
        TextQuantity.text = "+" + quantity + "";

        // Skins hide the resource and power-up groups and show only the skin group.
        if (isSkins)
        {
            BBGo.SetActive(false);
            resourceGo.SetActive(false);
            skins.SetActive(true);
            TextQuantity.text = "+" + quantity;
        }

        else if (currLoot == loot.gold)
        {
            resourceGo.SetActive(true);
            iconResource.sprite = Resources.Load<Sprite>("coin");
        }
        else if (currLoot == loot.emerald)
        {
            resourceGo.SetActive(true);
            iconResource.sprite = Resources.Load<Sprite>("emerald");
        }
        else if (currLoot == loot.life)
        {
            resourceGo.SetActive(true);
            iconResource.sprite = Resources.Load<Sprite>("hearth");
        }
        else if (currLoot == loot.fly)
        {
            BBGo.SetActive(true);
            BBimage.sprite = Resources.Load<Sprite>("fly");
            TextQuantity.text = "x" + quantity + "";
        }
        else if (currLoot == loot.tnt)
        {
            BBGo.SetActive(true);
            BBimage.sprite = Resources.Load<Sprite>("tnt");
            TextQuantity.text = "x" + quantity + "";
        }
        else if (currLoot == loot.nitro)
        {
            BBGo.SetActive(true);
            BBimage.sprite = Resources.Load<Sprite>("nitro");
            TextQuantity.text = "x" + quantity + "";
        }
        else if (currLoot == loot.shield)
        {
            BBGo.SetActive(true);
            BBimage.sprite = Resources.Load<Sprite>("shield");
        }
        else if (currLoot == loot.sleep)
        {
            BBGo.SetActive(true);
            BBimage.sprite = Resources.Load<Sprite>("sleep");

        }
        else if (currLoot == loot.speed)
        {
            BBGo.SetActive(true);
            BBimage.sprite = Resources.Load<Sprite>("speed");
        }
        // Restarts the pop-up clip from time 0 on layer 0 on every Show call, so it uses the
        // Animator cached in Awake.
        myAnimator.Play("popUpRecap", 0, 0);
    }
}
