/*
 * Persistent singleton for Google Play Games: it signs in at start unless an earlier failure was
 * stored, and posts achievements and per-level times to leaderboards named from the level number.
 * ShowMiniBoard loads the top scores into caller-supplied Text rows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayGamesScript : MonoBehaviour {
    private static bool exist = false;

    public enum achievements
    {
        stars_3,
        stars_50,
        stars_100,
        first_world,
        second_world,
        third_world
    }

    public delegate void RefreshValue();
    public static event RefreshValue OnValueChange;

    void Awake()
    {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        // The empty handler keeps OnValueChange non-null for the sign-in callback; duplicates
        // return before subscribing.
        OnValueChange += NoNull;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("CancelGooglePlay", 0) == 1)
            return;

        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                OnValueChange();
            }
            else
            {
                // A failed sign-in is remembered, and every later Start returns before activating
                // the platform.
                PlayerPrefs.SetInt("CancelGooglePlay", 1);
            }
        });
    }

    void NoNull()
    {
    }

    private string LevelBoard(int level)
    {
        return "leaderboard_level_" + level;
    }

    public void UnlockAchievement(achievements achievement)
    {
        Social.ReportProgress(achievement.ToString(), 100, (bool success) => { });
    }

    // Time in seconds, posted in milliseconds
    public void PostLevelTime(int level, float time)
    {
        // E.g. 12.3456 s becomes 12346 ms after rounding.
        Social.ReportScore((long)Mathf.Round(time * 1000f), LevelBoard(level), (bool success) => { });
    }

    public void ShowLevelLeaderBoard(int level)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(LevelBoard(level));
    }

    public void ShowMiniBoard(int level, LeaderboardTimeSpan span, Text[] pos, Text[] name, Text[] score)
    {
        // Asks for as many top scores as pos has rows; name and score need at least that many
        // entries too.
        PlayGamesPlatform.Instance.LoadScores(LevelBoard(level), LeaderboardStart.TopScores, pos.Length,
            LeaderboardCollection.Public, span, (LeaderboardScoreData data) =>
        {
            for (int i = 0; i < pos.Length; i++)
            {
                // Rows beyond the returned scores, or all rows when the data is invalid, are
                // blanked.
                if (data.Valid && i < data.Scores.Length)
                {
                    IScore current = data.Scores[i];
                    pos[i].text = current.rank + string.Empty;
                    name[i].text = current.userID;
                    // Milliseconds go back to seconds with the lowercased unit string, e.g. 12346
                    // shows as 12.346s.
                    score[i].text = (current.value / 1000f) + LanguageScript.GetLowerString(36);
                }
                else
                {
                    pos[i].text = string.Empty;
                    name[i].text = string.Empty;
                    score[i].text = string.Empty;
                }
            }
        });
    }
}
