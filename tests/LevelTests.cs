// A level, from the start gun to the reward chest, and the rules it rests on.
// Level 3: medals {44, 34, 24} s, challenge {40, 30, 21} s; missions secret 2 (star 0), no monster (1), gold 20 (2).
// A run's time counts the frames after the start gun: each command that steps adds 1/60 s.
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test sets the PlayerPrefs keys and Settings values it depends on before it loads a scene,
/// because the engine world and the prefs stay alive from one test to the next in the shared
/// collection.
/// </summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Prefix of the boost buttons; a button's stock count is its child text "value".
    /// </summary>
    const string Buttons = "UI/Boost/Buttons/";

    /// <summary>
    /// Resolved again on every access rather than kept, so after a reload it finds the player of
    /// the scene now loaded.
    /// </summary>
    static PlayerController Voulpy => Get<PlayerController>("Voulpy");

    /// <summary>
    /// Counts whole log lines such as "[sound] mission_completed"; the base constructor clears Log,
    /// so the count covers the current test only.
    /// </summary>
    static int Sounds(string clip) => Log.Count(l => l == "[sound] " + clip);

    // start gun, then `wait` (exact), then the stop button and the end panel
    static void Run(string wait)
    {
        Do("touch Level/Start_gun");
        Do("wait " + wait);
        Do("touch Level/Stop_button");
        // The end panel is still hidden right after the stop touch (see
        // A_level_against_the_clock); this half second lets it open.
        Do("wait 0.5");
    }

    static void Die()
    {
        // Asserting the death here makes a test fail at the kill itself rather than at a later
        // check on the revive panel.
        Do("touch Level/Kill_zone");
        Assert.True(Voulpy.dead);
    }

    [Fact]
    public void A_level_against_the_clock()
    {
        PlayerPrefs.DeleteKey("best_record3");
        PlayerPrefs.SetInt("unlock_level_4", 0);
        PlayerPrefs.SetInt("newunlock_level_4", 0);
        // Signs the local user in, ignoring the result, before the run whose score is read back
        // from the posted scores at the end.
        PlayGamesPlatform.Instance.localUser.Authenticate(_ => { });
        Load("level_3");
        Do("touch Level/Start_gun");
        Do("move 1 0");
        Do("jump");
        Do("wait 0.3");
        // 0.3 s after the jump the player is above y = 1, so the jump took effect.
        Assert.True(Voulpy.transform.position.y > 1);
        Do("wait 10");
        // The seconds label reads "10" after roughly 10.3 s of the run.
        Assert.Equal("10", TextOf("UI/timer_second"));
        // With move, jump and the stop touch each stepping one frame, the run lasts 1 + 1 + 18 +
        // 600 + 579 + 1 = 1200 frames, which is exactly 20 s and is shown as "20s".
        Do("wait 9.65");
        Assert.True(Voulpy.transform.position.x > 100);
        Do("touch Level/Stop_button");
        // Stopping does not show the end panel in the same frame.
        Assert.False(Active("UI/Panel_end"));
        Do("wait 0.5");

        Assert.True(Active("UI/Panel_end"));
        Assert.Equal("20s", TextOf("UI/Panel_end/Time"));
        // 20 s is within level 3's gold threshold of 24 s.
        Assert.Equal("icon_gold", SpriteOf("UI/Panel_end/Medal"));
        Assert.Equal(20f, PlayerPrefs.GetFloat("best_record3"));
        // A first finish marks level 4 as newly unlocked.
        Assert.Equal(1, PlayerPrefs.GetInt("newunlock_level_4"));
        var posted = PlayGamesPlatform.Instance.scores.Last();
        // The leaderboard receives the time in milliseconds, so 20 s is posted as 20000.
        Assert.Equal(("leaderboard_level_3", 20000L), (posted.leaderboardID, posted.value));
    }

    [Fact]
    public void Collecting()
    {
        Settings.MyDiamond = 0;
        PlayerPrefs.SetInt("3level1", 0);
        PlayerPrefs.SetInt("stars_3", 0);
        Load("level_3");
        Do("touch Level/Gold/Big_gold_1");
        // A big gold counts 5 at once.
        Assert.Equal("x5", TextOf("UI/value_gold"));
        Do("touch Level/Gold/Gold_1");
        Do("touch Level/Gold/Emerald");
        Do("touch Level/Star");
        Do("wait 4");
        // The small gold adds 1 (5 → 6).
        Assert.Equal("x6", TextOf("UI/value_gold"));
        // The emerald adds one diamond, and the star sets stars_3.
        Assert.Equal(1, Settings.MyDiamond);
        Assert.Equal(1, PlayerPrefs.GetInt("stars_3"));
        Do("touch Level/Barrel_1");
        Do("wait 0.3");
        // The barrel's drop is accepted as either +1 or +5 on top of the 6 already held.
        Assert.Contains(TextOf("UI/value_gold"), new[] { "x7", "x11" });

        Load("level_3");
        // On reload the emerald already taken stays hidden and gives no second diamond.
        Assert.False(Active("Level/Gold/Emerald"));
        Assert.Equal(1, Settings.MyDiamond);
    }

    [Fact]
    public void Missions_and_stars()
    {
        // Clears level 3's three mission stars and its secret flags, so every mission starts
        // unvalidated.
        foreach (var key in new[] { "level_3_0", "level_3_1", "level_3_2", "SecretLevel3", "SecretLevel31", "SecretLevel32" })
            PlayerPrefs.SetInt(key, 0);
        Load("level_3");
        Do("touch Level/Secret_1");
        // One secret area of the two leaves mission 0 open.
        Assert.Equal(0, PlayerPrefs.GetInt("level_3_0"));
        Do("touch Level/Secret_2");
        Assert.Equal("SECRET AREA 2/2", TextOf("UI/Secret_text"));
        // The second secret completes mission 0: its star is saved, and the Star_0 icon switches
        // to the "stars" sprite.
        Assert.Equal(1, PlayerPrefs.GetInt("level_3_0"));
        Assert.Equal("stars", SpriteOf("Missions/Star_0"));
        Assert.Equal(0, PlayerPrefs.GetInt("level_3_1"));

        // Finishing without a monster kill validates mission 1; mission 2 needs 20 gold, and none
        // was picked up here, so it stays 0.
        Run("1");
        Assert.Equal(1, PlayerPrefs.GetInt("level_3_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("level_3_2"));

        // level 4: defeat 2 monsters; a crab a kill zone kills counts once
        PlayerPrefs.SetInt("level_4_0", 0);
        Load("level_4");
        foreach (var (crab, star) in new[] { ("Crab_1", 0), ("Crab_2", 1) })
        {
            // Puts each crab straight into the kill zone; the first kill leaves level 4's mission
            // 0 at 0, and the second validates it.
            Host.Trigger(Host.Find("Level/" + crab), Host.Find("Level/Kill_zone"), true);
            Assert.Equal(star, PlayerPrefs.GetInt("level_4_0"));
            if (star == 0)
            {
                // Escape opens the pause panel, whose mission line ends in "1/2" after one crab;
                // the second escape closes the panel before the next crab.
                Do("key escape");
                Assert.EndsWith(" 1/2", TextOf("UI/Panel_pause/Main/Missions_pause/Mission_0"));
                Do("key escape");
            }
        }
    }

    [Fact]
    public void Boosts()
    {
        // The player holds one shield and two speed boosts.
        Settings.MyShield = 1;
        Settings.MySpeed = 2;
        Settings.MyDiamond = 20;
        Load("level_3");
        // Using the shield spends one and shows the Shield object on the player.
        Do("click " + Buttons + "Button_shield");
        Assert.Equal(0, Settings.MyShield);
        Assert.True(Active("Voulpy/Shield"));
        Do("click " + Buttons + "Button_speed");
        // A second click on speed spends nothing more, so the count goes only from 2 to 1.
        Do("click " + Buttons + "Button_speed");
        Assert.Equal(1, Settings.MySpeed);

        // The active shield absorbs the crab and is used up.
        Do("touch Level/Crab_2");
        Assert.False(Voulpy.dead);
        Assert.False(Active("Voulpy/Shield"));

        // With no shield left, the button opens the shield's purchase panel instead.
        Do("click " + Buttons + "Button_shield");
        Assert.True(Active("UI/Panel_boost/Main"));
        Assert.Equal("Shield", TextOf("UI/Panel_boost/Main/Title"));
        // The Video option gives one shield, updates the button's count and closes the panel.
        Do("click UI/Panel_boost/Main/Video");
        Assert.Equal(1, Settings.MyShield);
        Assert.Equal("1", TextOf(Buttons + "Button_shield/value"));
        Assert.False(Active("UI/Panel_boost/Main"));

        Do("touch Level/Start_gun");
        // Once the start gun has fired, the speed button can't be pressed.
        Assert.False(Get<UnityEngine.UI.Button>(Buttons + "Button_speed").interactable);

        // a shield not used ends with its level
        Load("level_3");
        // A shield activated and carried through a finish and a Replay no longer protects, so the
        // crab kills.
        Do("click " + Buttons + "Button_shield");
        Run("0.1");
        Do("click UI/Panel_end/Replay");
        Do("wait 0.2");
        Do("touch Level/Crab_2");
        Assert.True(Voulpy.dead);
    }

    [Fact]
    public void Bonus_pickups()
    {
        Settings.MyLevelTNT = 1;
        PlayerPrefs.SetInt("level_6_0", 0);
        Load("level_6");
        // With TNT at bonus level 1, touching the pickup shows its panel, hides the pickup's model
        // and turns on activeGrounder.
        Do("touch Level/BonusTNT/Pickup");
        Assert.True(Active("UI/PanelBonus/Tnt"));
        Assert.False(Active("Level/BonusTNT/Pickup/Model"));
        Assert.True(Voulpy.activeGrounder);
        Do("jump");
        Do("wait 0.2");
        Do("touch Level/Crab_1");
        // A crab killed during the bonus counts for level 6's mission 0.
        Assert.Equal(1, PlayerPrefs.GetInt("level_6_0"));
        // activeGrounder is still on about 3.6 s after the pickup (0.2 + 3.4 s) and off by about 4
        // s, so the bonus ends between these two checks.
        Do("wait 3.4");
        Assert.True(Voulpy.activeGrounder);
        Do("wait 0.4");
        Assert.False(Voulpy.activeGrounder);

        // a nitro taken while one burns starts full
        Do("touch Level/BonusNitro/Pickup");
        Do("move 1 0");
        Do("wait 1");
        // A second nitro taken after one second of burning refills the slider to at least 0.95.
        Do("call LevelData GetBonus nitro");
        Assert.InRange(Get<UnityEngine.UI.Slider>("Voulpy/Canvas_nitro/Slider").value, 0.95f, 1f);
    }

    [Fact]
    public void Enemies_and_traps()
    {
        Load("level_3");
        // A stomped crab is gone a second later and drops one gold.
        Stomp("Level/Crab_1");
        Do("wait 1");
        Assert.False(Active("Level/Crab_1"));
        Assert.Equal("x1", TextOf("UI/value_gold"));

        var bridge = Get<Animator>("Level/Boss_bridge");
        // The boss bridge's animator stays disabled until the third stomp on the boss, and the
        // player survives all three.
        for (int hit = 1; hit <= 3; hit++)
        {
            Assert.False(bridge.enabled);
            Stomp("Level/Crab_boss");
        }
        Assert.True(bridge.enabled);
        Assert.False(Voulpy.dead);

        Do("wait 1.5");
        Do("touch Level/Crab_2");
        // Touching Crab_2 on the ground, without a jump, kills the player and opens the revive
        // panel.
        Assert.True(Voulpy.dead);
        Assert.True(Active("UI/Panel_rez/Main"));

        // a sleeping totem does not fall on Voulpy; awake again, it does
        Do("touch Level/Totem_fall");
        Do("wait 0.1");
        // DisableEnemy is called 0.1 s after the trigger touch, and 4 s later the totem's animator
        // is not in Attack; after EnableEnemy, the same touch leads to Attack.
        Do("call Level/Totem_fall DisableEnemy");
        Do("wait 4");
        Assert.NotEqual("Attack", Get<Animator>("Level/Totem_fall/Totem").state);
        Do("call Level/Totem_fall EnableEnemy");
        Do("touch Level/Totem_fall");
        Do("wait 4");
        Assert.Equal("Attack", Get<Animator>("Level/Totem_fall/Totem").state);
    }

    static void Stomp(string enemy)
    {
        // Waits 1.5 s, jumps, releases, then touches the enemy 0.2 s later while in the air; that
        // touch counts as a stomp, whereas a touch on the ground kills the player (see Crab_2).
        Do("wait 1.5");
        Do("jump");
        Do("release");
        Do("wait 0.2");
        Do("touch " + enemy);
    }

    [Fact]
    public void Death_revive_lives()
    {
        PlayerPrefs.SetInt("freeRez", 1);
        Settings.MyLife = 5;
        Settings.MyShield = 1;
        Settings.MyDiamond = 0;
        Load("level_3");
        Do("click " + Buttons + "Button_shield");
        // The shield taken just before absorbs the first crab.
        Do("touch Level/Crab_1");
        Assert.False(Voulpy.dead);
        Do("move 1 0");
        Do("wait 1");
        Do("touch Level/Crab_2");
        Assert.True(Voulpy.dead);
        Assert.True(Active("UI/Panel_rez/Main"));

        // Stops the movement input, so the position read next is the one the revive must keep.
        Do("move 0 0");
        var fell = Voulpy.transform.position;
        // With freeRez set, a revive brings the player back where it fell (past x = 5), closes the
        // panel and keeps all 5 lives.
        Do("click UI/Panel_rez/Main/Revive");
        Assert.False(Voulpy.dead);
        Assert.True(fell.x > 5);
        Assert.Equal(fell, Voulpy.transform.position);
        Assert.False(Active("UI/Panel_rez/Main"));
        Assert.Equal(5, Settings.MyLife);

        Do("touch Level/Start_gun");
        Do("wait 2");
        Die();
        // Restart puts the player back at the origin, zeroes the timer and costs one life (5 → 4);
        // with lives left, the no-life panel stays closed.
        Do("click UI/Panel_rez/Main/Restart");
        Assert.False(Voulpy.dead);
        Assert.Equal(Vector3.zero, Voulpy.transform.position);
        Assert.Equal("00", TextOf("UI/timer_second"));
        Assert.Equal(4, Settings.MyLife);
        Assert.False(Active("UI/Panel_life/Main"));
    }

    [Fact]
    public void Pause()
    {
        PlayerPrefs.SetInt("tutoFinish", 1);
        PlayerPrefs.SetInt("level_3_0", 0);
        Load("level_3");
        Do("touch Level/Start_gun");
        Do("move 1 0");
        Do("wait 1");
        Do("key escape");
        Assert.True(Active("UI/Panel_pause/Main"));
        // Pausing sets timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        // Time_2 shows level 3's gold threshold, 24 s.
        Assert.Equal("24s", TextOf("UI/Panel_pause/Main/Time_2"));
        Assert.Equal("FIND THE SECRET AREAS  0/2", TextOf("UI/Panel_pause/Main/Missions_pause/Mission_0"));
        // These 5 s pass at timeScale 0 and add nothing to the run: after about 1 s before the
        // pause and 1 s after it, the timer reads "02".
        Do("wait 5");
        Do("key escape");
        Assert.False(Active("UI/Panel_pause/Main"));
        Assert.Equal(1f, Time.timeScale);
        Do("wait 1");
        Assert.Equal("02", TextOf("UI/timer_second"));

        Do("move 0 0");
        // ShowAd alone does not open the pause panel, but the pause command does.
        Do("call AdsManager ShowAd");
        Assert.False(Active("UI/Panel_pause/Main"));
        Do("pause");
        Assert.True(Active("UI/Panel_pause/Main"));
        // Replay closes the panel, returns the player to the origin and zeroes the timer.
        Do("click UI/Panel_pause/Main/Replay");
        Assert.False(Active("UI/Panel_pause/Main"));
        Assert.Equal(Vector3.zero, Voulpy.transform.position);
        Assert.Equal("00", TextOf("UI/timer_second"));

        Do("key escape");
        // Menu on the pause panel reaches the menu scene within a second.
        Do("click UI/Panel_pause/Main/Menu");
        Do("wait 1");
        Assert.Equal("menu", Scene);
        Load("level_3");
        // The level loaded again from the menu still opens the pause panel on escape.
        Do("key escape");
        Assert.True(Active("UI/Panel_pause/Main"));
        Do("key escape");
    }

    [Fact]
    public void Reward_chest()
    {
        PlayerPrefs.SetInt("firstTuto", 2);
        Load("level_3");
        // A 0.1 s run earns gold, and the gold chest holds three cards: each call below opens one,
        // and the count goes 3 → 2 → 1 → 0.
        Run("0.1");
        int gold = Settings.MyGold;
        Do("call UI/Panel_end PopUpRewards");
        Do("wait 1");
        Assert.Equal("gold_open", SpriteOf("UI/Panel_end/Chest"));
        Assert.Equal("2", TextOf("UI/Panel_end/Chest/Count"));
        // The first card gave between 5 and 24 gold.
        Assert.InRange(Settings.MyGold - gold, 5, 24);
        Random.InitState(2); // the second card rolls a skin, then a normal one
        Do("call UI/Panel_end PopUpRewards");
        // The second card's icon is one of the names in skinsNormal.
        Assert.True(System.Enum.IsDefined(typeof(OneRewardScript.skinsNormal), SpriteOf("UI/Panel_end/Reward/ResourceCard/Icon")));
        Do("call UI/Panel_end PopUpRewards");
        Assert.Equal("0", TextOf("UI/Panel_end/Chest/Count"));
        // The fourth call, with the chest empty, shows the recap 2 s later, and the recap lists a
        // skin in its first slot.
        Do("call UI/Panel_end PopUpRewards");
        Do("wait 2");
        Assert.Equal("YOUR REWARDS :", TextOf("UI/Panel_end/Recap/Title"));
        Assert.True(Active("UI/Panel_end/Recap/Recap_1/Skins"));
        Assert.False(Active("UI/Panel_end/Recap/Recap_1/Resource"));

        // a bonus card fills the slider of the bonus's level by its quantity
        Settings.MyLevelSeagull = 1;
        Settings.MySeagull = 1;
        // A fly card of 3, with seagull level 1 and 1 seagull held: the slider reads 4/5, that is
        // 1 + 3 out of the 5 shown for this level.
        Get<OneRewardScript>("UI/Panel_end/Reward").ShowElement(OneRewardScript.loot.fly, 3);
        Do("wait 1.5");
        Assert.Equal("4/5", TextOf("UI/Panel_end/Reward/Slider/Text"));
        // An interstitial ad was logged during this end screen.
        Assert.Contains("[ads] interstitial", Log);
        Do("click UI/Panel_end/Replay");
        // Replay reloads level_3 with the end panel hidden.
        Do("wait 0.2");
        Assert.Equal("level_3", Scene);
        Assert.False(Active("UI/Panel_end"));
    }

    // --- the rules

    [Theory]
    [InlineData("23.98333", -1f, "24s", "icon_gold", "2", 24f)]           // gold at [2], first record
    [InlineData("33.98333", 40f, "34s", "medaille fer", "1", 34f)]        // iron at [1], lower record kept
    [InlineData("34", 30f, "34.02s", "medaille bois", "0", 30f)]          // wood past [1], higher time not kept
    public void Medal_thresholds_chest_and_best_time(string wait, float record, string time, string medal, string left, float best)
    {
        // A negative record means there is no saved best time.
        if (record < 0) PlayerPrefs.DeleteKey("best_record3");
        else PlayerPrefs.SetFloat("best_record3", record);
        PlayerPrefs.SetInt("firstTuto", 2);
        Load("level_3");
        // "23.98333" is 1439 frames plus the stop touch's one, 1440 frames or 24.00 s, exactly
        // gold's 24 and shown as "24s"; "34" is 2040 + 1 = 2041 frames or 34.0167 s, shown as
        // "34.02s" and just past iron's 34, so it earns wood.
        Run(wait);
        Assert.Equal(time, TextOf("UI/Panel_end/Time"));
        Assert.Equal(medal, SpriteOf("UI/Panel_end/Medal"));
        // The saved best is the lower of the old record and this run.
        Assert.Equal(best, PlayerPrefs.GetFloat("best_record3"));
        Do("call UI/Panel_end PopUpRewards");
        Do("wait 1");
        // One card is opened: gold's three cards leave 2, iron's two leave 1, and wood's one
        // leaves 0.
        Assert.Equal(left, TextOf("UI/Panel_end/Chest/Count"));
    }

    [Theory]
    [InlineData("20.98333", -1, "icon_gold", 2)]      // 21 s: at the challenge's [2]
    [InlineData("29.98333", 2, "medaille fer", 2)]    // 30 s reaches 1: not lowered
    [InlineData("40", -1, "medaille bois", -1)]       // 40.02 s: slower than [0]
    public void A_challenge_run_raises_lastChallenge_and_keeps_no_record(string wait, int before, string medal, int after)
    {
        // lastChallenge holds the challenge medal index reached, with -1 for none; best_record3
        // set to 99 shows whether a challenge run writes a record.
        PlayerPrefs.SetInt("lastChallenge", before);
        PlayerPrefs.SetFloat("best_record3", 99f);
        PlayerPrefs.SetInt("unlock_level_4", 0);
        PlayerPrefs.SetInt("newunlock_level_4", 0);
        PlayerPrefs.SetInt("level_3_1", 0);
        Settings.challenge = true;
        Load("level_3");
        // "20.98333" gives 1259 + 1 = 1260 frames or 21 s, the challenge's gold [2]; "29.98333"
        // gives 1800 frames or 30 s, iron [1], which doesn't lower a stored 2; "40" gives 2401
        // frames or 40.0167 s, slower than [0]'s 40, so it earns wood and -1 stays.
        Run(wait);
        Assert.Equal(medal, SpriteOf("UI/Panel_end/Medal"));
        Assert.Equal(after, PlayerPrefs.GetInt("lastChallenge"));
        // A challenge run keeps no record, unlocks nothing and validates no mission.
        Assert.Equal(99f, PlayerPrefs.GetFloat("best_record3"));
        Assert.Equal(0, PlayerPrefs.GetInt("newunlock_level_4"));
        Assert.Equal(0, PlayerPrefs.GetInt("level_3_1"));
    }

    [Theory]
    [InlineData(true, false, 0, 1)]     // saved before: its star is not validated again
    [InlineData(false, true, 0, 0)]     // in a challenge: nothing saved
    [InlineData(false, false, 1, 1)]    // validated once, however often the missions refresh
    public void A_mission_is_validated_once_and_not_in_a_challenge(bool saved, bool challenge, int popups, int star)
    {
        foreach (var key in new[] { "SecretLevel3", "SecretLevel31", "SecretLevel32" })
            PlayerPrefs.SetInt(key, 0);
        // When saved is true, mission 0's star is already set at the start.
        PlayerPrefs.SetInt("level_3_0", saved ? 1 : 0);
        Settings.challenge = challenge;
        Load("level_3");
        Do("touch Level/Secret_1");
        Do("touch Level/Secret_2");
        // The two secrets complete mission 0, then two big golds (10 gold, short of the 20 of the
        // gold mission) make the missions refresh again.
        Do("touch Level/Gold/Big_gold_1");
        Do("touch Level/Gold/Big_gold_2");
        // The mission_completed sound marks a validation: it plays at most once, and never when
        // the star was saved before or during a challenge.
        Assert.Equal(popups, Sounds("mission_completed"));
        Assert.Equal(star, PlayerPrefs.GetInt("level_3_0"));
    }

    [Theory]
    [InlineData("Small", 7, 3)]
    [InlineData("Medium", 18, 9)]
    [InlineData("Big", 32, 18)]
    public void Boosts_cost_7_18_32_emeralds(string pack, int price, int boosts)
    {
        // No sleep boost is held, and the emeralds held equal the pack's price exactly.
        Settings.MySleep = 0;
        Settings.MyDiamond = price;
        Load("level_3");
        Do("click " + Buttons + "Button_sleep");
        // Buying spends the whole price, adds the pack's boosts, updates the button's count and
        // closes both panels.
        Do("click UI/Panel_boost/Main/" + pack);
        Assert.Equal(0, Settings.MyDiamond);
        Assert.Equal(boosts, Settings.MySleep);
        Assert.Equal(boosts.ToString(), TextOf(Buttons + "Button_sleep/value"));
        Assert.False(Active("UI/Panel_boost/Main"));
        Assert.False(Active("UI/Panel_gems/Main"));
    }

    [Fact]
    public void Too_few_emeralds_for_a_boost_open_the_gems_panel()
    {
        Settings.MySpeed = 0;
        Settings.MyDiamond = 6;
        Load("level_3");
        Do("click " + Buttons + "Button_speed");
        // 6 emeralds are one short of the Small pack's 7, so the gems panel opens instead and
        // nothing is spent or added.
        Do("click UI/Panel_boost/Main/Small");
        Assert.True(Active("UI/Panel_gems/Main"));
        Assert.False(Active("UI/Panel_boost/Main"));
        Assert.Equal((6, 0), (Settings.MyDiamond, Settings.MySpeed));
    }

    [Fact]
    public void Boosts_are_free_in_a_challenge()
    {
        Settings.MyShield = 0;
        PlayerPrefs.SetInt("useBoostChallenge", 0);
        Settings.challenge = true;
        Load("level_3");
        // In a challenge the count label is empty.
        Assert.Equal("", TextOf(Buttons + "Button_shield/value"));
        Do("click " + Buttons + "Button_shield");
        Assert.True(Active("Voulpy/Shield"));
        Assert.False(Active("UI/Panel_boost/Main"));
        Assert.Equal(0, Settings.MyShield);
        // The free shield is used without spending one and is recorded in useBoostChallenge, and
        // it still absorbs the crab.
        Assert.Equal(1, PlayerPrefs.GetInt("useBoostChallenge"));
        Do("touch Level/Crab_2");
        Assert.False(Voulpy.dead);
    }

    [Fact]
    public void Revive_is_free_until_a_level_from_4_is_first_finished_then_costs_5_emeralds()
    {
        PlayerPrefs.SetInt("freeRez", 1);
        PlayerPrefs.SetInt("unlock_level_5", 0);
        Settings.MyDiamond = 5;
        Load("level_4");
        Die();
        // While freeRez is 1, the first revive on level 4 costs nothing.
        Do("click UI/Panel_rez/Main/Revive");
        Assert.False(Voulpy.dead);
        Assert.Equal(5, Settings.MyDiamond);
        // The first finish of level 4 clears freeRez.
        Run("1");
        Assert.Equal(0, PlayerPrefs.GetInt("freeRez"));

        Load("level_4");
        Die();
        // A revive now costs the 5 emeralds held.
        Do("click UI/Panel_rez/Main/Revive");
        Assert.False(Voulpy.dead);
        Assert.Equal(0, Settings.MyDiamond);
        Die();
        // With 0 emeralds the revive does nothing: the player stays dead and the panel stays open.
        Do("click UI/Panel_rez/Main/Revive");
        Assert.True(Voulpy.dead);
        Assert.True(Active("UI/Panel_rez/Main"));
    }

    [Theory]
    [InlineData(false, 0, true)]     // the last life: the no-life panel
    [InlineData(true, 1, false)]     // a challenge costs no life
    public void A_restart_costs_a_life_and_none_left_opens_the_no_life_panel(bool challenge, int lives, bool noLife)
    {
        PlayerPrefs.SetInt("tutoFinish", 1);
        // One life is left before the restart.
        Settings.MyLife = 1;
        Settings.challenge = challenge;
        Load("level_3");
        Die();
        // Outside a challenge the restart spends the last life and opens the no-life panel, whose
        // Menu button leads to the menu; in a challenge the life is kept.
        Do("click UI/Panel_rez/Main/Restart");
        Assert.Equal(lives, Settings.MyLife);
        Assert.Equal(noLife, Active("UI/Panel_life/Main"));
        if (noLife)
        {
            Do("click UI/Panel_life/Main/Menu");
            Do("wait 1");
            Assert.Equal("menu", Scene);
        }
    }
}
