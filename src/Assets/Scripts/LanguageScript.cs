using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves English interface text by numeric id from one static table; the ids are sparse, and
/// GetLowerString is only a lowercased view of the same lookup. The chinese flag is computed once
/// from the system language.
/// </summary>
public static class LanguageScript
{
    // No analytics are sent when the phone speaks Chinese
    public static bool chinese = Application.systemLanguage == SystemLanguage.Chinese
        || Application.systemLanguage == SystemLanguage.ChineseSimplified
        || Application.systemLanguage == SystemLanguage.ChineseTraditional;

    /// <summary>
    /// Ids are fixed keys that other scripts pass in, so renumbering an entry changes whatever text
    /// those callers show; the gaps between ids have no entry at all.
    /// </summary>
    private static Dictionary<int, string> english = new Dictionary<int, string>
    {
        { 7, "Level" },

        // Missions, in the order of MissionsDataScript.missions
        { 9, "Collect gold" },
        { 10, "Find the secret areas" },
        { 11, "Defeat monsters" },
        { 12, "Finish without defeating a monster" },
        { 13, "Finish within the jump limit" },
        { 14, "Go through the bonus portal" },
        { 15, "Glide through the circles" },
        { 16, "Blow up monsters with TNT" },
        { 17, "Collect gold with nitro" },

        // Boosts
        { 21, "Shield" },
        { 22, "Sleep" },
        { 23, "Speed" },

        { 29, "Secret area" },
        { 31, "monsters asleep" },
        { 32, "Emeralds" },
        { 33, "Gold" },
        { 36, "s" },
        { 39, "Lives" },

        // Bonus and boost cards of the chest
        { 40, "Seagull" },
        { 41, "TNT" },
        { 42, "Nitro" },
        { 43, "Shield" },
        { 44, "Sleep" },
        { 45, "Speed" },
        { 46, "Your stock" },
        { 47, "Your gold" },
        { 48, "Your emeralds" },
        { 49, "Your rewards" },
        { 51, "Bonus" },
        { 52, "Boost" },
        { 53, "Resource" },
        { 54, "Your lives" },

        { 61, "Max level" },

        // Boost descriptions
        { 68, "Protects Voulpy from one hit." },
        { 69, "Puts some of the monsters to sleep." },
        { 70, "Voulpy runs faster." },

        // Notifications
        { 92, "A new challenge and new cards are waiting for you!" },
        { 93, "Voulpy misses you! Come back and play!" },

        // Tutorial
        { 99, "Welcome to Kraken Land!" },
        { 100, "Move Voulpy with the joystick." },
        { 101, "Tap the screen to jump." },
        { 107, "Well done!" },

        { 126, "Do you enjoy Kraken Land? Rate it 5 stars!" },
    };

    public static string get_string(int id)
    {
        // The dictionary indexer throws KeyNotFoundException for an id not in the table, e.g. 8,
        // rather than returning null.
        return english[id];
    }

    public static string GetLowerString(int id)
    {
        // Lowercases with the current culture; e.g. id 7 gives "level" and id 36 stays "s", which
        // other scripts append after numbers of seconds.
        return get_string(id).ToLower();
    }
}
