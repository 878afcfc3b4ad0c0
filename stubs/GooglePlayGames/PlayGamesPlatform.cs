// Stand-in for Google Play Games (sign-in, achievements, leaderboards): not rebuilt. Sign-in always succeeds;
// achievements and scores are kept in memory with the time they were reported; boards rank smaller scores
// (times) first; there is no leaderboard UI, showing a board prints it.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }
    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }
    public enum LeaderboardCollection { Public = 1, Social = 2 }

    public class LeaderboardScoreData
    {
        public bool Valid;
        public IScore[] Scores;
    }
}

namespace GooglePlayGames
{
    public class PlayGamesScore : IScore
    {
        public string leaderboardID;
        public string userID { get; set; }
        public long value { get; set; }
        public int rank { get; set; }
        public DateTime date { get; set; }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; set; }
        /// <summary>
        /// The name and id are fixed strings here, whoever signs in; the real platform gives the
        /// signed-in account's name and id.
        /// </summary>
        public string userName { get { return "Player"; } }
        public string id { get { return "player"; } }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds here at once. The real Play Games sign-in can fail or be
            // cancelled, and then calls back with false.
            authenticated = true;
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public readonly List<PlayGamesScore> scores = new List<PlayGamesScore>();
        public readonly Dictionary<string, DateTime> achievements = new Dictionary<string, DateTime>();

        public ILocalUser localUser { get { return user; } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SignOut()
        {
            user.authenticated = false;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated && progress >= 100)
            {
                achievements[achievementID] = DateTime.Now;
                Host.Log("[play games] achievement " + achievementID);
            }
            callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
                scores.Add(new PlayGamesScore { leaderboardID = board, userID = user.id, value = score, date = DateTime.Now });
            callback(user.authenticated);
        }

        /// <summary>
        /// Start and collection are ignored here, so player-centred or social requests still get
        /// the top scores; the real platform honours both.
        /// </summary>
        public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan span, Action<LeaderboardScoreData> callback)
        {
            DateTime from = span == LeaderboardTimeSpan.Daily ? DateTime.Now.AddDays(-1)
                : span == LeaderboardTimeSpan.Weekly ? DateTime.Now.AddDays(-7) : DateTime.MinValue;
            List<PlayGamesScore> best = scores
                .Where(s => s.leaderboardID == board && s.date >= from)
                .GroupBy(s => s.userID)
                .Select(g => g.OrderBy(s => s.value).First())
                .OrderBy(s => s.value)
                .Take(rowCount)
                .Select((s, i) => new PlayGamesScore { leaderboardID = board, userID = s.userID, value = s.value, date = s.date, rank = i + 1 })
                .ToList();
            callback(new LeaderboardScoreData { Valid = user.authenticated, Scores = best.ToArray() });
        }

        public void ShowLeaderboardUI(string board)
        {
            LoadScores(board, LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data =>
            {
                Host.Log("[play games] leaderboard " + board);
                foreach (IScore s in data.Scores)
                    Host.Log("  " + s.rank + ". " + s.userID + " " + s.value);
            });
        }
    }
}
