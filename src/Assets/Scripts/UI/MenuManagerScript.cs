/*
 * Drives the main menu's tabs: each Go method resets every tab button and highlights one by its
 * index in onglets (0 shop, 1 upgrade, 2 map, 3 challenge, 4 settings). It then cross-fades the
 * main Animator to that tab's state and, except for the map, logs a Firebase Analytics event
 * unless LanguageScript.chinese is set. At start it opens the challenge tab or the map tab,
 * depending on GameSettingsScript.challenge, and scrolls the map to the last level unless
 * PosContentMap(int) was already called. It also moves the map background with the scroll position
 * and refreshes localized shop prices once per instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class MenuManagerScript : MonoBehaviour
{
    public Image backgroundMap;
    public RectTransform contentScroll;

    public Animator mainAnim;
    public ButtonMenuScript[] onglets;

    public RectTransform contentShop;
    public ShopCardsScript shopCardsScript;

    public LocalizePriceScript[] localizePrice;

    private RectTransform rectTransform;
    private GameSettingsScript settings;
    /// <summary>
    /// Set by PosContentMap(int); if that is called before Start, Start keeps that position instead
    /// of scrolling to the last level.
    /// </summary>
    private bool dontMove = false;
    private bool priceRefreshed = false;

    public PanelChallengeScript panelChallenge;

    public PanelShopScript panelShop;

    private void Awake()
    {
        rectTransform = backgroundMap.rectTransform;
        settings = GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();
    }

    void Start()
    {
		Parameter[] parameters = {
		};
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("MenuScene", parameters);

        if (settings.challenge)
        {
            GoChallenge();
            panelChallenge.Refresh();
        }
        else GoMap();
        if (!dontMove)
            PosContentMap();
    }

    // Called when scroll
    public void ScrollChange(Vector2 pos)
    {
        // Maps a normalized scroll x of 0..1 to a background x of 300..-300; for example, 0.5
        // gives 0.
        rectTransform.localPosition = new Vector3((pos.x * -600) + 300, rectTransform.localPosition.y, rectTransform.localPosition.z);
    }

    // Called at start
    private void PosContentMap()
    {
        int lastLevel = settings.lastLevel;
        // Falls back to the saved LastLevelLaunch when settings hold no level or the menu is in
        // challenge mode; with nothing saved this is 0.
        if (lastLevel == 0 || settings.challenge)
            lastLevel = PlayerPrefs.GetInt("LastLevelLaunch", 0);

        // Each level is 578 units wide: level 1 sits at x 0 and level 3 at -1156, while a level of
        // 0 gives +578.
        contentScroll.localPosition = new Vector3((lastLevel - 1) * -578, contentScroll.localPosition.y, contentScroll.localPosition.z);
    }

    public void PosContentMap(int level)
    {
        dontMove = true;
        contentScroll.localPosition = new Vector3((level - 1) * -578, contentScroll.localPosition.y, contentScroll.localPosition.z);
    }

    public void GoShop()
    {
        ResetOnglets();
        onglets[0].Show();
        mainAnim.CrossFade("shopPos", 0.2f);
        shopCardsScript.StopNotif();
        RefreshPrice();
        
        // When a promo is running, a Show_promo event is also logged and the shop panel hides its
        // tab.
        if (PanelShopScript.promoOn)
        {
            Parameter[] parameters2 = {
                new Parameter("from", "normal")
            };
            
            if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_promo", parameters2);
            
            panelShop.HideOnglet();
        }

		Parameter[] parameters = {
            new Parameter("from", "normal")
		};
        
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_shop", parameters);
    }

    public void GoShopGems()
    {
        ResetOnglets();
        onglets[0].Show();
        mainAnim.CrossFade("shopPos", 0.2f);
        // Jumps the shop scroll to its gems section; GoShopGold uses 1152.41 for the gold section.
        contentShop.localPosition = new Vector3(contentShop.localPosition.x, 577, contentShop.localPosition.z);
        shopCardsScript.StopNotif();
        RefreshPrice();

        Parameter[] parameters = {
            new Parameter("from", "gems")
    	};
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_shop", parameters);
    }

    public void GoShopGold()
    {
        ResetOnglets();
        onglets[0].Show();
        mainAnim.CrossFade("shopPos", 0.2f);
        contentShop.localPosition = new Vector3(contentShop.localPosition.x, 1152.41f, contentShop.localPosition.z);
        shopCardsScript.StopNotif();
        RefreshPrice();

        Parameter[] parameters = {
            new Parameter("from", "gold")
    	};
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_shop", parameters);
    }

    private void RefreshPrice()
    {
        // Prices are localized only the first time any shop tab opens on this instance.
        if (priceRefreshed)
            return;

        for (int i = 0; i < localizePrice.Length; i++)
        {
            localizePrice[i].RefreshPrice();
        }
        priceRefreshed = true;
    }

    public void GoUpgrade()
    {
        ResetOnglets();
        onglets[1].Show();
        mainAnim.CrossFade("upgradePos", 0.2f);

		Parameter[] parameters = {
            new Parameter("from", "normal")
		};
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_upgrade", parameters);
    }

    public void GoMap()
    {
        ResetOnglets();
        onglets[2].Show();
        mainAnim.CrossFade("mapPos", 0.2f);
    }

    public void GoChallenge()
    {
        ResetOnglets();
        onglets[3].Show();
        mainAnim.CrossFade("challengePos", 0.2f);

		Parameter[] parameters = {
            new Parameter("from", "normal")
		};
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_challenge", parameters);
    }

    public void GoSettings()
    {
        ResetOnglets();
        onglets[4].Show();
        mainAnim.CrossFade("settingsPos", 0.2f);

		Parameter[] parameters = {
            new Parameter("from", "normal")
		};
        if(!LanguageScript.chinese) FirebaseAnalytics.LogEvent("Show_settings", parameters);
    }

    private void ResetOnglets()
    {
        foreach (ButtonMenuScript button in onglets)
        {
            button.Reset();
        }
    }
}
