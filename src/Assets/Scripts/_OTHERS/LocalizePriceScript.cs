/*
 * Fills a Text with the store's localized price for one product tier. RefreshPrice asks
 * CompleteProject.Purchaser for its store controller and returns without changes while that
 * controller is null. Otherwise it maps currID to one of the Purchaser's product ID constants and
 * writes that product's price string into the Text, but only when a price was found. It runs from
 * Start when refreshInstant is set; otherwise it must be called from elsewhere.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class LocalizePriceScript : MonoBehaviour {


    public enum id { tier_1,tier_2,tier_3,tier_4,tier_5,tier_6,tier_ads, tier_promo };

    /// <summary>
    /// Static, so every instance shares it. It is set to true after the first RefreshPrice call
    /// that reaches a controller, and nothing here resets it.
    /// </summary>
    public static bool onlyOnce = false;

    private Text myText;
    public bool refreshInstant;
    public id currID;

    void Awake()
    {
        myText = GetComponent<Text>();
    }
    // Use this for initialization
    void Start () {
        if (refreshInstant)
            RefreshPrice();
    }
	
    public void RefreshPrice()
    {
       IStoreController controller = CompleteProject.Purchaser.GetController();
       if (controller == null)
       {
           return;
       }
        string value = string.Empty;

        if(currID == id.tier_1)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableA).metadata.localizedPriceString;
        else if (currID == id.tier_2)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableB).metadata.localizedPriceString;
        else if (currID == id.tier_3)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableC).metadata.localizedPriceString;
        else if (currID == id.tier_4)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableD).metadata.localizedPriceString;
        else if (currID == id.tier_5)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableE).metadata.localizedPriceString;
        else if (currID == id.tier_6)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableF).metadata.localizedPriceString;
        else if (currID == id.tier_ads)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableG).metadata.localizedPriceString;
        else if (currID == id.tier_promo)
            value = controller.products.WithID(CompleteProject.Purchaser.kProductIDConsumableH).metadata.localizedPriceString;

        // Unity's bool conversion skips a missing or destroyed Text. An empty result leaves the
        // existing text in place.
        if (myText && value != string.Empty)
            myText.text = value;

        if (!onlyOnce)
        {
            onlyOnce = true;
        }
    }
}
