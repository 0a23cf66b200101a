// Stand-in for Google Play Games: signs the local player in and keeps each board's best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public ILocalUser localUser { get; } = new PlayGamesLocalUser();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out long best) || score > best) boards[board] = score;
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("leaderboard " + board + ": " + (boards.TryGetValue(board, out long best) ? "you " + best : "no scores"));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once here. The real platform can fail or wait on the
            // user, and then call back with false.
            authenticated = true;
            callback(true);
        }
    }
}
