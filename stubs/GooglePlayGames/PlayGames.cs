// stand-in for the Google Play Games plug-in, a sign-in service that is not rebuilt: the platform hands each
// call to the client that PlayGamesClientFactory picks, and both clients answer "not signed in"
using System;
using UnityEngine;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        IPlayGamesClient client;

        // makes the platform Social.Active
        public static PlayGamesPlatform Activate()
        {
            if (instance == null) instance = new PlayGamesPlatform { client = PlayGamesClientFactory.GetPlatformPlayGamesClient() };
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }
        public void ReportScore(long score, string board, Action<bool> callback) { client.SubmitScore(board, score, callback); }
        public void ShowLeaderboardUI(string leaderboardId) { client.ShowLeaderboardUI(leaderboardId); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        void SubmitScore(string leaderboardId, long score, Action<bool> callback);
        void ShowLeaderboardUI(string leaderboardId);
    }

    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            log("Authenticate");
            callback(false);
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            log("SubmitScore " + score + " to " + leaderboardId);
            callback(false);
        }

        public void ShowLeaderboardUI(string leaderboardId) { log("ShowLeaderboardUI " + leaderboardId); }

        void log(string call) { Debug.Log(GetType().Name + ": " + call + " (not signed in)"); }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer { }

namespace GooglePlayGames.Android
{
    public class AndroidClient : GooglePlayGames.BasicApi.DummyClient { }
}
