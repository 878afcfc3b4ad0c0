/*
 * Hides the promo tab; promoOn is a static flag held here.
 */
using UnityEngine;

public class PanelShopScript : MonoBehaviour
{
    public static bool promoOn;
    public GameObject ongletPromo;

    public void HideOnglet()
    {
        ongletPromo.SetActive(false);
    }
}
