// Stands in for the Google Play Games platform: nobody is signed in.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return false;
        }

        public void SignOut()
        {
        }
    }
}
