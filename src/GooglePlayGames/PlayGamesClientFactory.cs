/*
 * Picks the Play Games client for the current runtime: a dummy client inside the Unity editor and
 * the Android client anywhere else. Also holds the plugin's version constants.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.Android;
    using GooglePlayGames.BasicApi;

    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (UnityEngine.Application.isEditor)
            {
                return new DummyClient();
            }

            return new AndroidClient();
        }
    }

    public class PluginVersion
    {
        public const int VersionInt = 2306;

        public const string VersionString = "0.9.02";

        /// <summary>
        /// The minimum GMS Core version code.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000L;
    }
}
