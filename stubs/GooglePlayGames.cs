// Plain stand-in for the Google Play Games plug-in: sign-in succeeds unless a test sets SignInFails.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder { public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration(); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool SignInFails;
        public static PlayGamesPlatform Instance { get; private set; }
        bool authenticated;

        public static void Activate() => Social.Active = Instance = new PlayGamesPlatform();
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { }
        public bool IsAuthenticated() => authenticated;
        public ILocalUser localUser => this;

        /// <summary>
        /// Sign-in answers at once within this call, where the real plug-in calls back only after
        /// its sign-in flow.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = !SignInFails;
            Console.WriteLine("[play games] sign-in " + (authenticated ? "succeeded" : "failed"));
            callback(authenticated);
        }

        public void ShowLeaderboardUI() => Console.WriteLine("[play games] leaderboard shows");
    }
}
