// Scene 0 "loading": the services kept across scenes, then the loading bar that opens the menu (or the tutorial).
using UnityEngine;
using UnityEngine.UI;
using static B;

/// <summary>
/// Builds the objects of scene 0: the settings and data holders with their tables, then the loading
/// canvas that opens the menu.
/// </summary>
public static class LoadingScene
{
    // Medal timers {wood, iron, gold} in seconds; boss levels (4, 8, 12, 16) a little longer
    public static int[] Medals(int level)
    {
        // For example, level 1 gives extra 0 and {40, 30, 20}. Level 4 gives extra 3*2 + 10 = 16
        // and {56, 46, 36}. Level 5 gives extra 8 and {48, 38, 28}.
        int extra = (level - 1) * 2 + (level % 4 == 0 ? 10 : 0);
        return new[] { 40 + extra, 30 + extra, 20 + extra };
    }

    // The daily challenge asks for a little more
    public static int[] ChallengeMedals(int level)
    {
        var m = Medals(level);
        // The limits are tighter than the normal ones: level 1 becomes {36, 26, 17}, and level 4
        // becomes {52, 42, 33}.
        return new[] { m[0] - 4, m[1] - 4, m[2] - 3 };
    }

    // Three different missions a level, with their goals
    static readonly string[] missionTable =
    {
        "gold 15, jump 20, secret 2",       // 1
        "gold 18, monster 1, box 1",        // 2
        "secret 2, noMonster 0, gold 20",   // 3
        "monster 2, jump 25, box 2",        // 4 boss
        "plane 2, gold 15, secret 2",       // 5
        "tnt 1, gold 20, jump 30",          // 6
        "nitro 3, box 1, secret 2",         // 7
        "monster 2, plane 3, gold 20",      // 8 boss
        "gold 20, noMonster 0, jump 25",    // 9
        "secret 2, tnt 1, box 2",           // 10
        "nitro 4, gold 18, monster 1",      // 11
        "jump 20, plane 3, secret 2",       // 12 boss
        "gold 20, box 2, tnt 2",            // 13
        "noMonster 0, nitro 5, plane 2",    // 14
        "monster 2, secret 2, jump 18",     // 15
        "gold 20, tnt 2, nitro 5",          // 16 boss
    };

    /// <summary>
    /// Every table is written into its script's fields here, before any of those scripts run, so
    /// they find the data in place.
    /// </summary>
    public static void Build()
    {
        var settings = Add<GameSettingsScript>("GameSettings", null);
        // Ten ascending thresholds for GameSettingsScript.
        settings.levelUpRef = new[] { 5, 10, 20, 35, 50, 70, 90, 120, 150, 200 };

        var medalGo = Go("MedalReference");
        // MedalReferenceScript and ChallengeReferenceScript share the MedalReference object.
        var medals = Add<MedalReferenceScript>(medalGo);
        var challenge = Add<ChallengeReferenceScript>(medalGo);
        var missions = Add<MissionsDataScript>("MissionsData", null);
        // For each level N, the fields level_N on both medal scripts and level_N / value_N on
        // MissionsDataScript are set through B.Set. Each of these names must exist as a public
        // field.
        for (int level = 1; level <= 16; level++)
        {
            Set(medals, "level_" + level, Medals(level));
            Set(challenge, "level_" + level, ChallengeMedals(level));
            var parts = missionTable[level - 1].Split(',');
            var kinds = new MissionsDataScript.missions[3];
            var goals = new int[3];
            for (int i = 0; i < 3; i++)
            {
                // Each entry must be "kind number" separated by one space: "gold 15" gives kind
                // gold and goal 15. Enum.Parse here is case-sensitive, so the kind must match the
                // enum name exactly. Only the first three entries of a row are read.
                var kv = parts[i].Trim().Split(' ');
                kinds[i] = (MissionsDataScript.missions)System.Enum.Parse(typeof(MissionsDataScript.missions), kv[0]);
                goals[i] = int.Parse(kv[1]);
            }
            Set(missions, "level_" + level, kinds);
            Set(missions, "value_" + level, goals);
        }

        Add<SkinsSettingsScript>("SkinsSettings", null);
        Add<GooglePlayGamesScript>("GooglePlayGames", null);
        Add<NotificationScript>("Notification", null);
        Add<FacebookScript>("Facebook", null);
        Add<CompleteProject.Purchaser>("Purchaser", null);
        // The camera comes before the canvas; MenuScene reuses this helper for its own camera.
        Camera("Main Camera");

        var canvas = Ui("Canvas");
        Img(canvas, "Background").sprite = Sprite("loading_background");
        var screen = Add<LoadingScreenScript>(Ui("Loading", canvas));
        // LoadingScreenScript is pointed at the "menu" scene, and its slider and percent text are
        // children of the Loading object.
        screen.name_scene = "menu";
        screen.loading = Sld(screen.gameObject, "Slider");
        screen.valuePercent = Txt(screen.gameObject, "Percent", "0%");
    }

    public static Camera Camera(string name, GameObject parent = null)
    {
        var go = Go(name, parent);
        // The MainCamera tag is what Unity's Camera.main looks for.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }
}
