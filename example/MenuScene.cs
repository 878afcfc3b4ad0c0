// Scene 1 "menu": tabs, world map of the 16 levels, level pop-up, daily challenge, card shop, skins, upgrades,
// settings, and the quit / gems / rate / card panels. Buttons are wired as Unity's inspector wires them.
using UnityEngine;
using UnityEngine.UI;
using static B;

/// <summary>
/// Builds the menu scene. The panels and the level pop-up come first, then the tab buttons, then
/// the pages, because later builders hold references to the earlier objects.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// The order is used by index: tab i is tabButtons[i] and menu.onglets[i], and the listeners
    /// below are wired by these indices. ChallengePage, ShopPage and UpgradePage find their
    /// notification parents by these names under Tabs.
    /// </summary>
    public static readonly string[] Tabs = { "Shop", "Upgrade", "Map", "Challenge", "Settings" };

    public static void Build()
    {
        LoadingScene.Camera("Main Camera");
        var ui = Ui("UI");
        // MenuManagerScript and PanelManagerScript sit together on the UI root.
        var menu = Add<MenuManagerScript>(ui);
        Add<PanelManagerScript>(ui);

        // counters of the purse and progress
        var counters = Ui("Counters", ui);
        string[] counterNames = { "Gold", "Diamond", "Life", "Stars", "MedalGold" };
        // The counter index is cast to FollowValueScript.type, so this name order must match that
        // enum's order. Each counter's Valid icon starts hidden.
        for (int i = 0; i < counterNames.Length; i++)
        {
            var t = Txt(counters, counterNames[i]);
            var f = Add<FollowValueScript>(t.gameObject);
            f.myType = (FollowValueScript.type)i;
            f.validIcon = Img(t.gameObject, "Valid");
            f.validIcon.enabled = false;
        }

        // panels (built first: the pages point at them)
        var quit = Add<PanelQuitScript>(Ui("Panel_quit", ui));
        // Each panel's buttons are placed inside its hidden Main window, not on the panel object.
        quit.mainGO = Panel(quit.gameObject);
        Btn(quit.mainGO, "Close", quit.Close);
        Btn(quit.mainGO, "Quit", quit.CloseAppli);

        var gems = Add<PanelGemsScript>(Ui("Panel_gems", ui));
        gems.mainGO = Panel(gems.gameObject);
        Btn(gems.mainGO, "Close", gems.Close);
        // The gems Shop button first closes this panel, then opens the gem shop.
        Btn(gems.mainGO, "Shop", () => { gems.Close(); menu.GoShopGems(); });

        var rate = Add<PanelRateScript>(Ui("Panel_rate", ui));
        rate.mainGO = Panel(rate.gameObject);
        rate.description = Txt(rate.mainGO, "Description");
        Btn(rate.mainGO, "Rate", rate.Rate);
        Btn(rate.mainGO, "Later", rate.Later);
        // Never is wired to Close, the same method the other panels use for their Close button.
        Btn(rate.mainGO, "Never", rate.Close);

        // The life panel starts inactive and is handed to the level pop-up, which is built next.
        var lifeMenu = Add<PanelLifeMenuScript>(Ui("Panel_life", ui, false));

        // The pop-up is built before the map because every level button on the map calls
        // launch.PopUpLevel.
        var launch = LevelPopUp(ui, lifeMenu);

        // tabs and pages
        var tabs = Ui("Tabs", ui);
        var pages = Ui("Pages", ui);
        // menu.mainAnim is the Animator on the Pages root.
        menu.mainAnim = Anim(pages);
        menu.onglets = new ButtonMenuScript[Tabs.Length];
        var tabButtons = new Button[Tabs.Length];
        for (int i = 0; i < Tabs.Length; i++)
        {
            // The tab buttons are created without listeners, which are added once the pages they
            // open exist.
            tabButtons[i] = Btn(tabs, Tabs[i]);
            var tab = Add<ButtonMenuScript>(tabButtons[i].gameObject);
            Anim(tab.gameObject);
            tab.background = Img(tab.gameObject, "Background");
            // Each tab gets two colours.
            tab.color = Colors("2B6CB0", "F6AD55");
            menu.onglets[i] = tab;
        }

        // The challenge page is built after the tab loop, because it looks up the "Challenge" tab
        // to hang its notification. It is built before the listeners because tab 3 refreshes it.
        var challenge = ChallengePage(pages, tabs);
        menu.panelChallenge = challenge;
        tabButtons[0].onClick.AddListener(menu.GoShop);
        tabButtons[1].onClick.AddListener(menu.GoUpgrade);
        tabButtons[2].onClick.AddListener(menu.GoMap);
        // The Challenge tab both switches page and refreshes the challenge data on every click.
        tabButtons[3].onClick.AddListener(() => { menu.GoChallenge(); challenge.Refresh(); });
        tabButtons[4].onClick.AddListener(menu.GoSettings);
        // Find looks up the counter Texts by the names in counterNames; a Plus button is added
        // under Gold and under Diamond.
        Btn(counters.transform.Find("Gold").gameObject, "Plus", menu.GoShopGold);
        Btn(counters.transform.Find("Diamond").gameObject, "Plus", menu.GoShopGems);

        // The map receives the rate panel and the level pop-up built above. Shop and Upgrade need
        // tabs to find their own notification parents.
        MapPage(pages, menu, launch, rate);
        ShopPage(pages, tabs, menu);
        UpgradePage(pages, tabs);
        SettingsPage(pages);
    }

    /// <summary>The animated window of a panel, hidden until the panel shows it.</summary>
    public static GameObject Panel(GameObject panel, string name = "Main")
    {
        // The window starts inactive with an Animator on it; the panel script is what shows it.
        var main = Ui(name, panel, false);
        Anim(main);
        return main;
    }

    static LaunchLevelScript LevelPopUp(GameObject ui, PanelLifeMenuScript lifeMenu)
    {
        var root = Ui("Panel_level", ui);
        var launch = Add<LaunchLevelScript>(root);
        launch.lifeMenu = lifeMenu;
        var pop = Ui("PopUp", root);
        Anim(pop);
        launch.popUpGO = pop;
        launch.levelName = Txt(pop, "Name");
        launch.missions = Txts(pop, "Mission_", 3);
        launch.missionsValue = Txts(pop, "Value_", 3);
        launch.Allstars = Imgs(pop, "Star_", 3);
        launch.recordTime = Txt(pop, "Record");
        // Four medal objects are made, all hidden, alongside three medal-time texts.
        launch.AllMedals = Gos(pop, "Medal_", 4, false);
        launch.valueMedal = Txts(pop, "MedalTime_", 3);
        launch.boardScore_name = Txt(pop, "Board_name");
        launch.boardScore_time = Txt(pop, "Board_time");
        // Ranking fills three parallel arrays, one entry per row.
        Ranking(pop, out launch.rankingPos, out launch.rankingName, out launch.rankingScore);
        Btn(pop, "Play", launch.LaunchLevel);
        Btn(pop, "Close", launch.ClosePopUp);
        Btn(pop, "Leaderboard", launch.ShowLeaderBoard);
        // The Loading object starts hidden.
        launch.loading = Ui("Loading", root, false);
        // the retry pop-up shown when a level failed to open
        var tmp = Add<TmpScriptLaunch>(Ui("Retry_panel", root));
        // The Retry lambda reads launch.lastLevel when it is clicked, not when it is built. Both
        // retry buttons start hidden.
        tmp.buttonRetry = Btn(tmp.gameObject, "Retry", () => tmp.LaunchLevel(launch.lastLevel), false).gameObject;
        tmp.buttonRetry2 = Btn(tmp.gameObject, "Retry2", tmp.Retry, false).gameObject;
        return launch;
    }

    public static void Ranking(GameObject parent, out Text[] pos, out Text[] names, out Text[] scores)
    {
        // The rows are made first, then Pos, Name and Score inside each row, so index i in all
        // three arrays refers to the same row.
        var rows = Arr(3, i => Ui("Rank_" + i, parent));
        pos = Arr(3, i => Txt(rows[i], "Pos"));
        names = Arr(3, i => Txt(rows[i], "Name"));
        scores = Arr(3, i => Txt(rows[i], "Score"));
    }

    static void MapPage(GameObject pages, MenuManagerScript menu, LaunchLevelScript launch, PanelRateScript rate)
    {
        var map = Ui("Map", pages);
        var unlock = Add<LevelUnlockManagerScript>(map);
        menu.backgroundMap = Img(map, "Background");
        menu.contentScroll = Ui("Content", map).GetComponent<RectTransform>();
        unlock.menuManager = menu;
        unlock.panelRate = rate;
        unlock.clipUnlock = Snd(map, "Sound_unlock", "unlock_level");
        // The values are read in pairs: boss b uses [2b] gold medals and [2b+1] stars. For
        // example, level 8 gives b = 1 and "4 gold medals, 10 stars".
        unlock.bossMM = new[] { 1, 3, 4, 10, 7, 20, 10, 30 };
        unlock.infoLevel = new GameObject[16];
        unlock.iconLevel = new Image[16];
        unlock.buttonLevel = new Button[16];
        unlock.infoBoss = new GameObject[4];
        // One grey material is shared by all sixteen icons.
        var grey = Mat("grey");
        for (int n = 1; n <= 16; n++)
        {
            var level = Ui("Level_" + n, menu.contentScroll.gameObject);
            // Levels are spaced 578 units apart along x: level 1 at 0, and level 16 at 15 × 578 =
            // 8670.
            level.transform.localPosition = new Vector3((n - 1) * 578, 0, 0);
            var world = Add<WorldMenuLevelScript>(level);
            world.level = n;
            // A fresh string is captured on each pass, so the button of Level_3 opens "3" and not
            // the loop's final value.
            string number = n.ToString();
            var button = Btn(level, "Button", () => launch.PopUpLevel(number));
            // The button starts disabled and is stored in unlock.buttonLevel.
            button.enabled = false;
            // The string overload creates a child named "unlock" under the button, with its
            // Animator disabled.
            Anim(button.gameObject, "unlock").enabled = false;
            unlock.buttonLevel[n - 1] = button;
            var icon = Img(level, "Icon");
            icon.material = grey;
            unlock.iconLevel[n - 1] = icon;
            var info = Ui("Info", level, false);
            Anim(info);
            unlock.infoLevel[n - 1] = info;
            var medal = Add<MedalMenuScript>(Img(info, "Medal").gameObject);
            medal.worldMenu = world;
            medal.colors = Colors("808080", "FFFFFF");
            for (int m = 0; m < 3; m++)
            {
                var star = Add<StarsMenuScript>(Img(info, "Star_" + m).gameObject);
                star.worldMenu = world;
                // The three stars of a level get mission indices 0, 1 and 2.
                star.mission = m;
            }
            Add<SecretMenuScript>(Txt(info, "Secret").gameObject).worldMenu = world;
            // Only levels 4, 8, 12 and 16 get a Boss text, from bossMM as described above.
            if (n % 4 == 0)
            {
                int b = n / 4 - 1;
                unlock.infoBoss[b] = Txt(level, "Boss", unlock.bossMM[b * 2] + " gold medals, " + unlock.bossMM[b * 2 + 1] + " stars").gameObject;
            }
        }
        // "unlock the next level" buttons along the map: one shown, after the last level open
        var unlockRoot = Ui("Unlock", map);
        // There are fourteen hidden buttons: Unlock_i calls ForceUnlock(i + 3), so Unlock_0
        // unlocks 3 and Unlock_13 unlocks 16. next is copied on each pass so every lambda keeps
        // its own value.
        unlock.buttonsUnlock = Arr(14, i => { int next = i + 3; return Btn(unlockRoot, "Unlock_" + i, () => unlock.ForceUnlock(next), false).gameObject; });
        Add<HideVideoScript>(Txt(map, "Hint_video", "Watch a video to unlock the next level").gameObject);
    }

    static PanelChallengeScript ChallengePage(GameObject pages, GameObject tabs)
    {
        var page = Ui("Challenge", pages);
        var c = Add<PanelChallengeScript>(page);
        c.levelText = Txt(page, "Level");
        c.raking_name = Txt(page, "Ranking_name");
        c.ranking_time = Txt(page, "Ranking_time");
        c.imageLevel = Imgs(page, "Image_", 2);
        // The challenge slider runs from its minimum up to 100.
        c.slider = Sld(page, "Slider", 100);
        var rewards = Arr(3, i => Ui("Reward_" + i, page));
        // Each reward's own object carries its Image, with Value, a hidden Valid and Go as
        // children. Its Animator starts disabled.
        c.spriteRewards = Arr(3, i => rewards[i].AddComponent<Image>());
        c.valueRewards = Arr(3, i => Txt(rewards[i], "Value"));
        c.allValid = Arr(3, i => Ui("Valid", rewards[i], false));
        c.allGoRewards = Arr(3, i => Ui("Go", rewards[i]));
        c.allAnim = Arr(3, i => Anim(rewards[i], false));
        Ranking(page, out c.rankingPos, out c.rankingName, out c.rankingScore);
        // Gold and boost amounts are indexed like the reward objects: reward 0 gives 50 gold and 1
        // boost.
        c.goldRewards = new[] { 50, 100, 200 };
        c.boostRewards = new[] { 1, 2, 3 };
        // The "Challenge" tab must exist under Tabs, otherwise Find returns null and this line
        // throws.
        c.notifChallenge = Ui("Notif", tabs.transform.Find("Challenge").gameObject, false);
        c.loading = Ui("Loading", page, false);
        Btn(page, "Play", c.LaunchChallenge);
        return c;
    }

    static void ShopPage(GameObject pages, GameObject tabs, MenuManagerScript menu)
    {
        var page = Ui("Shop", pages);
        var shop = Add<PanelShopScript>(page);
        shop.ongletPromo = Btn(page, "Tab_promo").gameObject;
        menu.panelShop = shop;
        var content = Ui("Content", page);
        menu.contentShop = content.GetComponent<RectTransform>();

        // The card panel is built before the cards, since every card points at it.
        var panelCard = Add<PanelCardShopScript>(Ui("Panel_card", page));
        panelCard.mainGO = Panel(panelCard.gameObject);
        panelCard.icon = Img(panelCard.mainGO, "Icon");
        panelCard.price = Txt(panelCard.mainGO, "Price");
        Btn(panelCard.mainGO, "Buy", panelCard.Buy);
        Btn(panelCard.mainGO, "Close", panelCard.Close);

        var cardsRoot = Ui("Cards", content);
        var shopCards = Add<ShopCardsScript>(cardsRoot);
        shopCards.notifCards = Ui("Notif", tabs.transform.Find("Shop").gameObject, false);
        panelCard.shopCards = shopCards;
        menu.shopCardsScript = shopCards;
        shopCards.cards = Arr(3, i =>
        {
            // (char)('a' + i) names the cards Card_a, Card_b and Card_c, and currID is the index
            // cast to OneCardScript.id.
            var go = Ui("Card_" + (char)('a' + i), cardsRoot);
            var card = Add<OneCardScript>(go);
            card.currID = (OneCardScript.id)i;
            card.color = Colors("E53E3E", "FFFFFF", "38A169");
            card.panelCards = panelCard;
            card.nameItem = Txt(go, "Name");
            card.kind = Txt(go, "Kind");
            card.price = Txt(go, "Price");
            card.icon = Img(go, "Icon");
            card.allStars = Gos(go, "Star_", 3, false);
            var slider = Sld(go, "Slider", 10);
            var skinsSlider = Add<SkinsSliderScript>(slider.gameObject);
            skinsSlider.mySlider = slider;
            skinsSlider.sliderText = Txt(slider.gameObject, "Text");
            skinsSlider.color = Colors("2B6CB0", "38A169");
            card.slider = slider.gameObject;
            // The card object gets a Button without an Image; clicking it opens the card panel.
            go.AddComponent<Button>().onClick.AddListener(card.CallPanelCards);
            return card;
        });

        var gemsRoot = Ui("Gems", content);
        // There are eight price texts, Tier_1 to Tier_8, and text i gets id i.
        menu.localizePrice = Arr(8, i =>
        {
            var price = Add<LocalizePriceScript>(Txt(gemsRoot, "Tier_" + (i + 1)).gameObject);
            price.currID = (LocalizePriceScript.id)i;
            return price;
        });
    }

    static void UpgradePage(GameObject pages, GameObject tabs)
    {
        var page = Ui("Upgrade", pages);
        // The order must match the bonus enums, since both scripts take the index as their bonus.
        string[] bonus = { "Seagull", "Tnt", "Nitro" };
        for (int i = 0; i < 3; i++)
        {
            var row = Ui(bonus[i], page);
            Add<LevelTextBonusScript>(Txt(row, "Level").gameObject).currBonus = (LevelTextBonusScript.bonus)i;
            var slider = Sld(row, "Slider");
            var s = Add<SliderBonusScript>(slider.gameObject);
            s.mySlider = slider;
            s.currBonus = (SliderBonusScript.bonus)i;
            s.sliderText = Txt(slider.gameObject, "Text");
            s.arrowProgress = Img(slider.gameObject, "Arrow");
            s.progressImg = Img(slider.gameObject, "Progress");
            // The upgrade marker of each row starts hidden.
            s.upgradeAvailable = Ui("Upgrade", row, false);
            s.color = Colors("2B6CB0", "38A169", "D69E2E");
        }

        var notif = Add<NotificationMenuScript>(Ui("Notifications", page));
        // The notification hangs under the "Upgrade" tab, with a Count text inside it.
        notif.notifCard = Ui("Notif", tabs.transform.Find("Upgrade").gameObject, false);
        notif.upgradeCards = Txt(notif.notifCard, "Count");

        var skinsRoot = Ui("Skins", page);
        var panelSkins = Add<PanelSkinsScript>(skinsRoot);
        // SIZE_ENUM is used as the count, so there is one card for each skin value below it, in
        // enum order, each object named after its skin.
        int count = (int)SkinsSettingsScript.Skins.SIZE_ENUM;
        panelSkins.allCards = Arr(count, i =>
        {
            var skin = (SkinsSettingsScript.Skins)i;
            var go = Ui(skin.ToString(), skinsRoot);
            var card = Add<CardSkinsScript>(go);
            card.skins = skin;
            card.panelSkins = panelSkins;
            card.allStars = Gos(go, "Star_", 3, false);
            card.spriteSkin = Img(go, "Sprite");
            var slider = Sld(go, "Slider", 10);
            card.sliderGO = slider.gameObject;
            card.sliderText = Txt(slider.gameObject, "Text");
            card.sliderBackground = Img(slider.gameObject, "Background");
            // Colors returns an array, and [0] takes its single colour.
            card.myColor = Colors("38A169")[0];
            card.validGO = Ui("Valid", go, false);
            card.selectSprite = Img(go, "Select");
            // The selection sprite stays hidden until a skin is selected, and clicking the card
            // calls SelectSkins.
            card.selectSprite.enabled = false;
            go.AddComponent<Button>().onClick.AddListener(card.SelectSkins);
            return card;
        });
    }

    static void SettingsPage(GameObject pages)
    {
        var page = Ui("Settings", pages);
        var google = Add<GooglePlayConnectButtonScript>(Ui("Google", page));
        var connect = Btn(google.gameObject, "Connect", google.Connect);
        // Only the Connect button is listed in allGO; SignOut is wired to google.TMP.
        google.allGO = new[] { connect.gameObject };
        Btn(page, "SignOut", google.TMP);
        Add<GameCenterScript>(Ui("GameCenter", page));
        // developer checks: key file and install referrer
        var dev = Ui("Dev", page);
        Add<DaldadorScript>(dev);
        // SecondTestScript writes into the Referrer text on the same Dev object.
        Add<SecondTestScript>(dev).test = Txt(dev, "Referrer");
    }
}
