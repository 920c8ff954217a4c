// Stand-in for Play Games sign-in (GooglePlayGames) and Unity's Social API that it plugs into,
// which can't be reached here: once Play Games is activated, the local player signs in and
// achievement progress is reported as done; before that, both fail.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate() => Social.playGames = true;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback) => callback(Social.playGames);
    }

    public static class Social
    {
        internal static bool playGames;
        public static LocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(playGames);
    }
}
