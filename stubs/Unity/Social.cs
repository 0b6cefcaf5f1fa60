// Stand-in for Unity's Social API as the Play Games platform drives it: once that platform is
// activated the local user signs in, and a reported score is logged.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard
    {
    }

    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public class LocalUser
    {
        public bool authenticated => Social.signedIn;

        public void Authenticate(Action<bool> callback)
        {
            Social.signedIn = Social.Active != null;
            Debug.Log("Social: local user " + (authenticated ? "signed in" : "not signed in"));
            callback(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active;
        internal static bool signedIn;
        public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Active == null)
            {
                callback(false);
                return;
            }
            Active.ReportScore(score, board, callback);
        }
    }
}
