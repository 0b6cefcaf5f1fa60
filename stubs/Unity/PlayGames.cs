// Stand-in for Google Play Games (GooglePlayGames): activating it gives Unity's Social a platform
// whose reports are logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("PlayGames: score " + score + " reported to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("PlayGames: leaderboard " + leaderboardId + " shown");
        }
    }
}
