// A plain stand-in for the Google Play Games sign-in and leaderboard service, with no network: the
// local player signs in at once, and each board's best score is kept in memory for one activation.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public string id => authenticated ? "local-player" : null;

        public static void Activate() => Social.Active = Instance = new PlayGamesPlatform();

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void SignOut() => authenticated = false;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool kept = authenticated && score >= best.GetValueOrDefault(board);
            if (kept)
                best[board] = score;
            callback(kept);
        }

        public ILeaderboard CreateLeaderboard() => new Leaderboard { platform = this };

        public void ShowLeaderboardUI(string leaderboardId) =>
            MonoBehaviour.print("Leaderboard " + leaderboardId + ": " + best.GetValueOrDefault(leaderboardId));

        class Leaderboard : ILeaderboard
        {
            internal PlayGamesPlatform platform;
            public string id { get; set; }
            public IScore localUserScore { get; private set; }

            // The stand-in has only the local player, so the filter changes nothing.
            public void SetUserFilter(string[] userIDs) { }

            public void LoadScores(Action<bool> callback)
            {
                long value = 0;
                bool found = platform.authenticated && platform.best.TryGetValue(id, out value);
                if (found)
                    localUserScore = new Score { value = value };
                callback(found);
            }
        }

        class Score : IScore
        {
            public long value { get; set; }
        }
    }
}
