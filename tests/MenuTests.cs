// The menu and the rules it rests on.
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Path prefixes for the map, level pop-up, challenge page, card grid, purchase panel and skins
    /// page. Tests append child names to them.
    /// </summary>
    const string Map = "UI/Pages/Map/Content/", Pop = "UI/Panel_level/PopUp/", Chal = "UI/Pages/Challenge/",
        Cards = "UI/Pages/Shop/Content/Cards/", Buy = "UI/Pages/Shop/Panel_card/Main/", Skins = "UI/Pages/Upgrade/Skins/";

    // no level open, no record, star or secret left from another test
    static void NewPlayer()
    {
        // For each level n from 1 to 16, deletes every per-level key. For n = 3 that is
        // best_record3, unlock_level_3, newunlock_level_3, force_unlock_3, SecretLevel3,
        // level_3_0, level_3_1 and level_3_2.
        for (int n = 1; n <= 16; n++)
            foreach (var key in new[] { "best_record", "unlock_level_", "newunlock_level_", "force_unlock_", "SecretLevel" }.Select(k => k + n)
                .Concat(new[] { 0, 1, 2 }.Select(m => "level_" + n + "_" + m))) PlayerPrefs.DeleteKey(key);
        // The tutorial is marked done so menu and level loads skip it, and rateLater is reset to
        // 0.
        PlayerPrefs.SetInt("tutoFinish", 1);
        PlayerPrefs.SetInt("rateLater", 0);
    }

    /// <summary>
    /// Index 2 of Medals(n) is the gold time. A record equal to it counts as gold, as the menu-load
    /// theory shows with a 20 s record.
    /// </summary>
    static void GoldMedals(int count) { for (int n = 1; n <= count; n++) PlayerPrefs.SetFloat("best_record" + n, LoadingScene.Medals(n)[2]); }

    /// <summary>
    /// Stars fill three per level in order. i = 0..2 set level_1_0..2 and i = 3 sets level_2_0, so
    /// Stars(4) gives level 1 all its stars and level 2 its first.
    /// </summary>
    static void Stars(int count) { for (int i = 0; i < count; i++) PlayerPrefs.SetInt("level_" + (i / 3 + 1) + "_" + i % 3, 1); }

    /// <summary>
    /// Sets unlock_level_1 through unlock_level_upTo. An upTo of 0 sets nothing.
    /// </summary>
    static void Unlocked(int upTo) { for (int n = 1; n <= upTo; n++) PlayerPrefs.SetInt("unlock_level_" + n, 1); }

    // the phone's date; the shop has dealt that day's cards unless told otherwise
    static void Today(string date, bool cardsDealt = true)
    {
        UnbiasedTime.Instance.deviceDate = DateTime.Parse(date);
        // An empty dateCards makes the next menu load deal new cards and store that day's date in
        // it.
        PlayerPrefs.SetString("dateCards", cardsDealt ? date : "");
    }

    static void ChallengeReached(int lastChallenge)
    {
        // lastChallenge holds the index of the highest challenge medal reached, with -1 for none.
        // With every reward flag cleared, rewards 0 through lastChallenge are still to be paid, so
        // 1 pays rewards 0 and 1.
        PlayerPrefs.SetInt("newDayChallenge", 0);
        PlayerPrefs.SetInt("lastChallenge", lastChallenge);
        foreach (var r in new[] { "rewardWood", "rewardIron", "rewardGold" }) PlayerPrefs.SetInt(r, 0);
    }

    static void Board(int level, float time)
    {
        // The level's stored scores are removed before posting, so the board holds only this time
        // and it ranks first.
        PlayGamesPlatform.Instance.scores.RemoveAll(s => s.leaderboardID == "leaderboard_level_" + level);
        Get<GooglePlayGamesScript>("GooglePlayGames").PostLevelTime(level, time);
    }

    static void Offer(OneCardScript.card card, int stock)
    {
        // Puts the card in offer slot a with the given remaining stock. The price depends on how
        // much of its starting stock has been sold.
        PlayerPrefs.SetInt("cardsShop_a", (int)card);
        PlayerPrefs.SetInt("cards_a", stock);
    }

    /// <summary>
    /// Gold, shield, sleep and speed read the Settings counters. Any other name is treated as a
    /// skin card and read from skins_value_ plus that name.
    /// </summary>
    static int Stock(string kind) => kind == "gold" ? Settings.MyGold : kind == "shield" ? Settings.MyShield
        : kind == "sleep" ? Settings.MySleep : kind == "speed" ? Settings.MySpeed : PlayerPrefs.GetInt("skins_value_" + kind);

    static string[] Texts(string at, params string[] names) => names.Select(n => TextOf(at + n)).ToArray();

    /// <summary>
    /// Shown(prefix, 3, "/Valid") checks prefix0/Valid, prefix1/Valid and prefix2/Valid.
    /// </summary>
    static bool[] Shown(string prefix, int count, string suffix = "") => Enumerable.Range(0, count).Select(i => Active(prefix + i + suffix)).ToArray();

    [Fact]
    public void Purse_and_progress_counters_bonus_levels_and_stars_and_medals_counted_at_menu_load()
    {
        NewPlayer();
        GoldMedals(1);
        Stars(3);
        // Settings are written before Load, so the counters show these values at start-up.
        Settings.MyGold = 321; Settings.MyDiamond = 12; Settings.MyLife = 7;
        Settings.MySeagull = 1; Settings.MyNitro = 1;
        Settings.MyLevelTNT = 2; Settings.MyTNT = 5 + 10;
        Load("menu");

        Assert.Equal(new[] { "321", "12", "7", "3", "1" }, Texts("UI/Counters/", "Gold", "Diamond", "Life", "Stars", "MedalGold"));
        // With TNT at level 2, its slider reads 10/10 and its upgrade button is active. One
        // seagull reads 1/5, and the Upgrade tab's notification counts 1.
        Assert.Equal(new[] { "LEVEL 2", "10/10", "1/5", "1" }, Texts("UI/", "Pages/Upgrade/Tnt/Level", "Pages/Upgrade/Tnt/Slider/Text", "Pages/Upgrade/Seagull/Slider/Text", "Tabs/Upgrade/Notif/Count"));
        Assert.True(Active("UI/Pages/Upgrade/Tnt/Upgrade"));
        Assert.Contains("[play games] achievement stars_3", Log);

        // Changing MyGold after load must update the counter text and also write the obscured
        // mygold pref.
        Settings.MyGold -= 21;
        Assert.Equal("300", TextOf("UI/Counters/Gold"));
        Assert.Equal(300, ObscuredPrefs.GetInt("mygold", -1));
    }

    [Fact]
    public void Menu_tabs_move_the_pages_Back_closes_panels_and_opens_quit_rate_and_store_prices()
    {
        NewPlayer();
        Load("menu");
        var pages = Get<Animator>("UI/Pages");
        Assert.Equal("mapPos", pages.state);
        // states is indexed by tab position, so it must list one expected animator state per entry
        // of MenuScene.Tabs, in the same order.
        string[] states = { "shopPos", "upgradePos", "mapPos", "challengePos", "settingsPos" };
        for (int i = 0; i < MenuScene.Tabs.Length; i++)
        {
            Do("click UI/Tabs/" + MenuScene.Tabs[i]);
            Assert.Equal(states[i], pages.state);
        }
        // The diamond plus button scrolls the shop content to y 577, where the gem tiers show
        // their store prices.
        Do("click UI/Counters/Diamond/Plus");
        Assert.Equal(577f, Host.Find("UI/Pages/Shop/Content").transform.localPosition.y);
        Assert.Equal(new[] { "$0.99", "$1.99" }, Texts("UI/Pages/Shop/Content/Gems/Tier_", "1", "8"));

        // With the gems panel open, Escape closes it and opens the quit panel.
        Do("call UI/Panel_gems Show");
        Do("key escape");
        Assert.False(Active("UI/Panel_gems/Main"));
        Assert.True(Active("UI/Panel_quit/Main"));
        Do("click UI/Panel_quit/Main/Close");

        Do("call UI/Panel_rate Show");
        // Rate opens the store page through a market link and hides the rate panel. Quit logs an
        // app quit.
        Do("click UI/Panel_rate/Main/Rate");
        Assert.Contains("[app] open market://details?id=com.zenvatragames.lilkraken", Log);
        Assert.False(Active("UI/Panel_rate/Main"));
        Do("call UI/Panel_quit Show");
        Do("click UI/Panel_quit/Main/Quit");
        Assert.Contains("[app] quit", Log);
    }

    [Fact]
    public void World_map_opens_levels_in_turn_with_medal_stars_secrets_a_rate_prompt_and_a_forced_boss()
    {
        NewPlayer();
        Unlocked(2);
        PlayerPrefs.SetInt("newunlock_level_3", 1);
        PlayerPrefs.SetInt("newunlock_level_4", 1);
        // Level 2's record is set to the time at index 1 of its medals, so it shows the iron
        // medal. One star and one secret are also set.
        PlayerPrefs.SetFloat("best_record2", LoadingScene.Medals(2)[1]);
        PlayerPrefs.SetInt("level_2_1", 1);
        PlayerPrefs.SetInt("SecretLevel2", 1);
        Load("menu");

        Assert.Equal(new[] { "medaille fer", "stars" }, new[] { SpriteOf(Map + "Level_2/Info/Medal"), SpriteOf(Map + "Level_2/Info/Star_1") });
        Assert.Equal("1/2", TextOf(Map + "Level_2/Info/Secret"));
        // With this progress, the rate prompt is already open at menu load.
        Assert.True(Active("UI/Panel_rate/Main"));
        // Level 3, flagged as newly unlocked, is revealed by an animation about 0.6 s in. Only
        // then is unlock_level_3 written.
        Assert.False(Active(Map + "Level_3/Info"));
        Do("wait 0.6");
        Assert.True(Active(Map + "Level_3/Info"));
        Assert.True(Get<Button>(Map + "Level_3/Button").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("unlock_level_3"));

        // Level 4 stays hidden until the map's unlock button is pressed, and then gets the same
        // 0.6 s reveal.
        Assert.False(Active(Map + "Level_4/Info"));
        Do("click UI/Pages/Map/Unlock/Unlock_1");
        Do("wait 0.6");
        Assert.True(Active(Map + "Level_4/Info"));
        Assert.True(Get<Animator>(Map + "Level_4/Button/unlock").enabled);

        // On reload, the video hint and level 4's boss marker are both hidden.
        Load("menu");
        Assert.False(Active("UI/Pages/Map/Hint_video"));
        Assert.False(Active(Map + "Level_4/Boss"));

        // all 16 open: no unlock button left
        Unlocked(16);
        foreach (int boss in new[] { 4, 8, 12, 16 }) PlayerPrefs.SetInt("force_unlock_" + boss, 1);
        Load("menu");
        // GetComponentsInChildren(true) includes inactive buttons, so every unlock button must
        // have activeSelf false.
        Assert.DoesNotContain(Host.Find("UI/Pages/Map/Unlock").GetComponentsInChildren<Button>(true), b => b.gameObject.activeSelf);
    }

    [Fact]
    public void Level_pop_up_shows_missions_record_medal_times_and_weekly_board_then_launches_the_level()
    {
        NewPlayer();
        Unlocked(3);
        PlayerPrefs.SetInt("level_3_0", 1);
        PlayerPrefs.SetFloat("best_record3", 40.5f);
        Board(3, 40.5f);
        Load("menu");
        Do("click " + Map + "Level_3/Button");

        // Only mission 0 is done, so Star_0 is filled and Star_1 shows the empty iron sprite.
        Assert.Equal(new[] { "LEVEL 3", "FIND THE SECRET AREAS", "2/2", "", "0/20", "40.5s" },
            Texts(Pop, "Name", "Mission_0", "Value_0", "Value_1", "Value_2", "Record"));
        Assert.Equal(new[] { "stars", "stars_empty_iron" }, new[] { SpriteOf(Pop + "Star_0"), SpriteOf(Pop + "Star_1") });
        // Of the four medal slots, only slot 1 is shown for a 40.5 s record. The three medal times
        // are the Medals(3) values with an s suffix.
        Assert.Equal(new[] { false, true, false, false }, Shown(Pop + "Medal_", 4));
        Assert.Equal(LoadingScene.Medals(3).Select(t => t + "s"), Texts(Pop + "MedalTime_", "0", "1", "2"));
        // Rank 0 is the single score posted by Board.
        Assert.Equal(new[] { "1", "player", "40.5s" }, Texts(Pop + "Rank_0/", "Pos", "Name", "Score"));
        Do("click " + Pop + "Leaderboard");
        Assert.Contains("[play games] leaderboard leaderboard_level_3", Log);

        // Play loads level_3 and stores its number in LastLevelLaunch.
        Do("click " + Pop + "Play");
        Assert.Equal("level_3", Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("LastLevelLaunch"));

        // no Google Play object: the pop-up still opens, then closes
        var play = Host.Find("GooglePlayGames");
        play.SetActive(false);
        // finally reactivates the Google Play object even if an assertion fails, so later tests
        // still find it.
        try
        {
            Load("menu");
            Do("click " + Map + "Level_3/Button");
            Do("wait 0.5");
            Do("click " + Pop + "Close");
            Assert.Equal("idle_popup_level", Get<Animator>("UI/Panel_level/PopUp").state);
        }
        finally { play.SetActive(true); }
    }

    [Fact]
    public void Daily_challenge_shows_the_day_s_level_rewards_and_board_then_launches_it_with_its_times_and_free_boosts()
    {
        NewPlayer();
        Today("2026-03-02"); // Monday the 2nd: level 5, gold
        // No challenge medal has been reached yet, so nothing is paid when the tab opens.
        ChallengeReached(-1);
        Board(5, 31.5f);
        Load("menu");
        Do("click UI/Tabs/Challenge");

        Assert.Equal(new[] { "Level 5", "x200", "31.5s" }, Texts(Chal, "Level", "Reward_2/Value", "Rank_0/Score"));
        Assert.Equal(new[] { "05", "coin" }, new[] { SpriteOf(Chal + "Image_0"), SpriteOf(Chal + "Reward_0") });

        // Play loads the day's level in challenge mode and shows the challenge panel with the
        // ChallengeMedals times.
        Do("click " + Chal + "Play");
        Assert.Equal("level_5", Scene);
        Assert.True(Settings.challenge);
        Assert.True(Active("UI/Panel_challenge/Main"));
        Assert.Equal(LoadingScene.ChallengeMedals(5).Select(t => t + "s"), Texts("UI/Panel_challenge/Main/Value_", "0", "1", "2"));
        // With no shields owned, the shield still activates and the stock stays at 0, so boosts
        // cost nothing in a challenge.
        Settings.MyShield = 0;
        Do("call UI/Boost ActivateShield");
        Assert.True(Active("Voulpy/Shield"));
        Assert.Equal(0, Settings.MyShield);
    }

    [Fact]
    public void Card_shop_deals_three_offers_on_a_new_day_and_a_card_bought_with_gold_raises_its_price()
    {
        NewPlayer();
        Today("2026-03-03", cardsDealt: false);
        Load("menu");

        Assert.Equal("2026-03-03", PlayerPrefs.GetString("dateCards"));
        // The three offer slots must hold distinct cards. Starting stock is 30 for cards up to
        // speed in the enum and 10 for the rest.
        var offers = "abc".Select(id => (OneCardScript.card)PlayerPrefs.GetInt("cardsShop_" + id)).ToArray();
        Assert.Equal(3, offers.Distinct().Count());
        Assert.Equal(offers.Select(c => c <= OneCardScript.card.speed ? 30 : 10), "abc".Select(id => PlayerPrefs.GetInt("cards_" + id)));
        Assert.True(Active("UI/Tabs/Shop/Notif"));
        // Opening the shop tab clears its notification.
        Do("click UI/Tabs/Shop");
        Assert.False(Active("UI/Tabs/Shop/Notif"));

        string card = offers[0].ToString();
        // The card's owned count is reset and gold is set high, so the purchase can go through.
        PlayerPrefs.SetInt("skins_value_" + card, 0);
        Settings.MyGold = 5000;
        // Price and owned count are read before buying so the results can be checked as
        // differences.
        int price = int.Parse(TextOf(Cards + "Card_a/Price")), owned = Stock(card);
        Do("click " + Cards + "Card_a");
        Assert.Equal(price.ToString(), TextOf(Buy + "Price"));
        Do("click " + Buy + "Buy");

        Assert.Equal(5000 - price, Settings.MyGold);
        Assert.Equal(owned + 1, Stock(card));
        // One sale lowers the stock by one and doubles the shown price, base × (1 + 1). The
        // purchase panel closes afterwards.
        Assert.Equal(offers[0] <= OneCardScript.card.speed ? 29 : 9, PlayerPrefs.GetInt("cards_a"));
        Assert.Equal((2 * price).ToString(), TextOf(Cards + "Card_a/Price"));
        Assert.False(Active(Buy));
    }

    [Fact]
    public void Skins_a_complete_card_unlocks_its_skin_which_is_selected_and_worn_by_Voulpy()
    {
        NewPlayer();
        // Crown is set one short of a full card at 9/10, and Pirate is full at 10/10.
        PlayerPrefs.SetInt("skins_unlocked_Render_Crown", 0);
        PlayerPrefs.SetInt("skins_value_Render_Crown", 9);
        PlayerPrefs.SetInt("skins_unlocked_Render_Pirate", 0);
        PlayerPrefs.SetInt("skins_value_Render_Pirate", 10);
        // The base skin is selected before Load, so any later selection comes from the click.
        Get<SkinsSettingsScript>("SkinsSettings").SelectSkin(SkinsSettingsScript.Skins.Render_Base_Skin);
        Load("menu");

        // An incomplete card neither unlocks nor selects its skin.
        Do("click " + Skins + "Render_Crown");
        Assert.Equal(0, PlayerPrefs.GetInt("skins_unlocked_Render_Crown"));
        Assert.Equal("Render_Base_Skin", PlayerPrefs.GetString("skins_selected"));

        Assert.Equal("10/10", TextOf(Skins + "Render_Pirate/Slider/Text"));
        // A full card unlocks on click and becomes the selected skin. Its slider is hidden, its
        // valid mark shown, and only its select image is enabled.
        Do("click " + Skins + "Render_Pirate");
        Assert.Equal(42, PlayerPrefs.GetInt("skins_unlocked_Render_Pirate"));
        Assert.True(Active(Skins + "Render_Pirate/Valid"));
        Assert.False(Active(Skins + "Render_Pirate/Slider"));
        Assert.Equal("Render_Pirate", PlayerPrefs.GetString("skins_selected"));
        Assert.True(Get<Image>(Skins + "Render_Pirate/Select").enabled);
        Assert.False(Get<Image>(Skins + "Render_Base_Skin/Select").enabled);

        // In a level, Voulpy wears the pirate hat instead of the normal one.
        Load("level_2");
        Assert.True(Active("Voulpy/Hats/pirateHat"));
        Assert.False(Active("Voulpy/Hats/normalHat"));
    }

    [Fact]
    public void Google_Play_button_is_hidden_while_signed_in_shown_after_sign_out_and_connects()
    {
        NewPlayer();
        Load("menu");
        // While signed in, the connect button is hidden. Signing out shows it after the next load.
        Assert.False(Active("UI/Pages/Settings/Google/Connect"));

        Do("click UI/Pages/Settings/SignOut");
        Assert.False(Social.localUser.authenticated);
        Load("menu");
        Assert.True(Active("UI/Pages/Settings/Google/Connect"));

        // Connecting signs in, clears CancelGooglePlay and hides the button again.
        PlayerPrefs.SetInt("CancelGooglePlay", 1);
        Do("click UI/Pages/Settings/Google/Connect");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(0, PlayerPrefs.GetInt("CancelGooglePlay"));
        Assert.False(Active("UI/Pages/Settings/Google/Connect"));
    }

    [Fact]
    public void Developer_checks_read_the_key_file_and_show_the_install_referrer()
    {
        // The key file and the static referrer are both set before Load, because the menu reads
        // them as it starts.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "wikokey.txt"), "key");
        new AndroidJavaClass("zenvatragames.mylibrary.MyReceiver").SetStatic("myReferrer", "utm_source=kraken");
        Load("menu");

        Assert.Contains("[java] zenvatragames.mylibrary.MyReceiver.GetReferrer()", Log);
        Assert.Equal("utm_source=kraken", TextOf("UI/Pages/Settings/Dev/Referrer"));
        // LoadEncodedFile is expected to log the marker checked below.
        Do("call UI/Pages/Settings/Dev LoadEncodedFile");
        Assert.Contains("YOUPI", Log);
    }

    [Theory]
    [InlineData(4, 1, 3, true)]    // bossMM {1, 3}
    [InlineData(4, 0, 3, false)]   // a gold medal short
    [InlineData(4, 1, 2, false)]   // a star short
    [InlineData(8, 4, 10, true)]   // {4, 10}
    [InlineData(12, 7, 20, true)]  // {7, 20}
    [InlineData(16, 10, 30, true)] // {10, 30}
    public void Boss_level_opens_when_gold_medals_and_stars_reach_its_bar(int boss, int medals, int stars, bool opens)
    {
        // Example for boss 4: Unlocked(3) opens levels 1 to 3, GoldMedals(1) puts level 1 at its
        // gold time and Stars(3) fills level 1's stars. One medal fewer or one star fewer keeps it
        // closed.
        NewPlayer();
        Unlocked(boss - 1);
        PlayerPrefs.SetInt("newunlock_level_" + boss, 1);
        GoldMedals(medals);
        Stars(stars);
        Load("menu");
        // The wait covers the 0.6 s reveal before the map is checked.
        Do("wait 0.6");

        Assert.Equal(opens, Active(Map + "Level_" + boss + "/Info"));
        Assert.Equal(opens, Get<Button>(Map + "Level_" + boss + "/Button").enabled);
        Assert.Equal(opens ? 1 : 0, PlayerPrefs.GetInt("unlock_level_" + boss));
    }

    [Theory]
    [InlineData(OneCardScript.card.shield, 30, 100)]       // boost: 100, full stock
    [InlineData(OneCardScript.card.sleep, 28, 300)]        // two sold
    [InlineData(OneCardScript.card.speed, 1, 3000)]
    [InlineData(OneCardScript.card.Render_Bonnet, 10, 50)] // skin of 0 star
    [InlineData(OneCardScript.card.Render_Pirate, 9, 200)] // 1 star: 100, one sold
    [InlineData(OneCardScript.card.Render_Crown, 10, 200)] // 2 stars
    public void Card_price_is_its_base_price_times_one_plus_the_cards_sold(OneCardScript.card card, int stock, int price)
    {
        // Price is base × (1 + sold), where sold is starting stock minus stock. For example, sleep
        // at 28 of 30 gives 100 × 3 = 300, speed at 1 gives 100 × 30 = 3000, and Pirate at 9 of 10
        // gives 100 × 2 = 200.
        Today("2026-03-04");
        Offer(card, stock);
        Load("menu");
        Assert.Equal(price.ToString(), TextOf(Cards + "Card_a/Price"));
    }

    [Fact]
    public void Card_bought_with_too_little_gold_buys_nothing_and_its_price_shows_red()
    {
        Today("2026-03-04");
        Offer(OneCardScript.card.shield, 30);
        Settings.MyGold = 99;
        int shields = Settings.MyShield;
        Load("menu");
        // When gold falls short, the price text takes the card's first color.
        Assert.Equal(Get<OneCardScript>(Cards + "Card_a").color[0], Get<Text>(Cards + "Card_a/Price").color);

        // 99 gold against a 100 price buys nothing. Gold, shields and stock stay unchanged, and
        // the purchase panel stays open.
        Do("click " + Cards + "Card_a");
        Do("click " + Buy + "Buy");
        Assert.Equal((99, shields, 30), (Settings.MyGold, Settings.MyShield, PlayerPrefs.GetInt("cards_a")));
        Assert.True(Active(Buy));
    }

    [Theory]
    [InlineData(25, 1, "01")]
    [InlineData(14, 5, "05")]
    [InlineData(3, 9, "09")]
    [InlineData(28, 4, "04")]
    [InlineData(17, 2, "02")]
    [InlineData(30, 6, "06")]
    [InlineData(31, 10, "10")]
    [InlineData(20, 8, "04")]
    [InlineData(9, 3, "03")]
    [InlineData(22, 7, "07")]
    [InlineData(11, 11, "11")]
    [InlineData(24, 12, "04")]
    public void Challenge_level_follows_the_day_of_the_month(int day, int level, string image)
    {
        // The day is padded to two digits. The level and the Image_1 sprite need not match: day 20
        // gives level 8 with image 04.
        Today("2026-03-" + day.ToString("00"));
        Load("menu");
        Do("click UI/Tabs/Challenge");
        Assert.Equal("Level " + level, TextOf(Chal + "Level"));
        Assert.Equal(image, SpriteOf(Chal + "Image_1"));
    }

    [Theory]
    [InlineData("2026-03-02", "coin", "gold", 50)] // Monday
    [InlineData("2026-03-03", "shield", "shield", 1)]
    [InlineData("2026-03-04", "sleep", "sleep", 1)]
    [InlineData("2026-03-05", "speed", "speed", 1)]
    [InlineData("2026-03-06", "shield", "shield", 1)]
    [InlineData("2026-03-07", "sleep", "sleep", 1)]
    [InlineData("2026-03-08", "speed", "speed", 1)] // Sunday
    public void Challenge_reward_depends_on_the_weekday(string date, string sprite, string kind, int amount)
    {
        Today(date);
        // Reward 0 is pending. After the tab opens, the stock grows by the weekday's amount within
        // 1.1 s.
        ChallengeReached(0);
        Load("menu");
        int before = Stock(kind);
        Do("click UI/Tabs/Challenge");
        Assert.Equal(sprite, SpriteOf(Chal + "Reward_0"));
        Assert.Equal("x" + amount, TextOf(Chal + "Reward_0/Value"));
        Do("wait 1.1");
        Assert.Equal(before + amount, Stock(kind));
    }

    [Fact]
    public void Challenge_gives_one_reward_per_medal_reached_and_each_only_once()
    {
        Today("2026-03-09"); // Monday: gold 50, 100, 200
        // lastChallenge 1 pays rewards 0 and 1, so 50 + 100 = 150 and two valid marks are shown.
        ChallengeReached(1);
        Settings.MyGold = 0;
        Load("menu");
        Do("click UI/Tabs/Challenge");
        Do("wait 1.1");
        Assert.Equal(150, Settings.MyGold);
        Assert.Equal(new[] { true, true, false }, Shown(Chal + "Reward_", 3, "/Valid"));
        Assert.Equal(48.8f, Get<Slider>(Chal + "Slider").value);

        // Reopening the tab pays nothing more, because paid rewards are remembered.
        Do("click UI/Tabs/Challenge");
        Do("wait 1.1");
        Assert.Equal(150, Settings.MyGold);

        // Raising lastChallenge to 2 pays only the third reward, so 150 + 200 = 350.
        PlayerPrefs.SetInt("lastChallenge", 2);
        Do("click UI/Tabs/Challenge");
        Do("wait 1.1");
        Assert.Equal(350, Settings.MyGold);
        Assert.True(Active(Chal + "Reward_2/Valid"));
    }

    [Theory]
    [InlineData(-1f, 0, 0)]    // no record
    [InlineData(20.5f, 2, 0)]  // over level 1's gold time (20 s)
    [InlineData(20f, 3, 1)]    // at it; three stars: stars_3
    public void Menu_load_counts_gold_medals_and_stars(float record, int stars, int medals)
    {
        NewPlayer();
        // A negative record leaves best_record1 deleted. 20.5 s is slower than level 1's gold
        // time, so no medal is counted.
        if (record >= 0) PlayerPrefs.SetFloat("best_record1", record);
        Stars(stars);
        Load("menu");
        // The star count must match both Settings.MyStars and the obscured stars pref. The stars_3
        // achievement is logged only at three stars or more.
        Assert.Equal((medals, stars, stars), (Settings.MyMedalGold, Settings.MyStars, ObscuredPrefs.GetInt("stars", -1)));
        Assert.Equal(stars >= 3, Log.Contains("[play games] achievement stars_3"));
    }
}
