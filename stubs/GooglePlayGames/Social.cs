// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): it forwards to the active
// platform. Until Google Play Games is activated, the device's own platform has no signed-in user and refuses.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
        DateTime date { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// NoUser never signs in: Authenticate answers false at once, and NoPlatform's reports
        /// answer false too, whereas Unity's own local platform signs in a placeholder user and
        /// then accepts reports.
        /// </summary>
        class NoUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
            public string userName { get { return string.Empty; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
        }

        class NoPlatform : ISocialPlatform
        {
            readonly NoUser user = new NoUser();
            public ILocalUser localUser { get { return user; } }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
        }

        public static ISocialPlatform Active = new NoPlatform();

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}
