/*
 * Activates Google Play Games on Awake and, if the player is not signed in, sets it up with a
 * default configuration and starts sign-in.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GooglePlayGamesController : MonoBehaviour
{
    void Awake()
    {
        PlayGamesPlatform.Activate();

        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesClientConfiguration config = new
           PlayGamesClientConfiguration.Builder().Build();

            PlayGamesPlatform.InitializeInstance(config);

            SignIn();
        }
    }

    public static void SignIn()
    {
        Social.localUser.Authenticate((bool success) => { return; });
    }

    public void MostrarRanking()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // When there is no session this only starts sign-in, and the leaderboard does not show
            // until the player asks again.
            SignIn();
        }
    }


}
