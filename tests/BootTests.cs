/*
 * Boots through the loading scene twice: with the tutorial unfinished it reaches level_1 and
 * leaves the kept service objects and a day-7 notification id behind; with the tutorial finished
 * it reaches the menu.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Boot_starts_the_kept_services_and_opens_the_tutorial_until_it_is_finished_then_the_menu()
    {
        PlayerPrefs.SetInt("tutoFinish", 0);
        Load("loading");
        Do("wait 0.2");
        Assert.Equal("level_1", Scene);
        foreach (string kept in new[] { "GameSettings", "MedalReference", "MissionsData", "SkinsSettings", "GooglePlayGames", "Purchaser" })
            Assert.NotNull(GameObject.Find(kept));
        Assert.NotEqual(-1, PlayerPrefs.GetInt("notificationID_day7", -1));

        PlayerPrefs.SetInt("tutoFinish", 1);
        Load("loading");
        Do("wait 0.2");
        Assert.Equal("menu", Scene);
    }
}
