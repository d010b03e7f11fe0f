/*
 * Signs the player in to Google Play Games at startup and submits scores to one leaderboard. After
 * a successful login, it loads the player's stored leaderboard score and raises the local high
 * score in Stats if that score is higher. Awake stores the static instance. Start activates the
 * platform before LogIn, because the Social calls and casts here go through the Play Games
 * implementation. Score reporting and score loading are both skipped while the user is not
 * authenticated.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GameAnalyticsSDK;

public class Leaderboards : MonoBehaviour
{
    public static Leaderboards instance;

    const string leaderboardId = "YOUR_LEADERBOARD_ID";

    static System.Action<bool> gr;

    private void Awake()
    {
        // No duplicate check is made; the last component to run Awake becomes the instance.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the Social.Active implementation, which the casts in
        // LogOut and ShowLeaderBoard depend on.
        PlayGamesPlatform.Activate();
        LogIn();
    }

    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                print("Login success");
                // The high score is synced only after a successful login.
                AdjustHighScore();
            }
            else
            {
                print("Login failed");
            }
        });
    }

    public void LogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    public void ShowLeaderBoard()
    {
        print("Show Loeaderboard");
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId);
        GameAnalytics.NewDesignEvent("UI-Tap:LeaderboardButton:Success");
    }

    /// <summary>
    /// Does nothing when the player is not signed in. The outcome of a report is only logged.
    /// </summary>
    public void AddScoreToLeaderBorad(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardId, (success) =>
            {
                if (success)
                {
                    print("Update Score Success");
                }
                else
                {
                    print("Update Score Failed");
                }
            });
        }
    }

    void AdjustHighScore()
    {
        if (Social.localUser.authenticated)
        {
            string[] users = new string[] { Social.localUser.id };
            ILeaderboard board = PlayGamesPlatform.Instance.CreateLeaderboard();
            board.id = leaderboardId;
            // Filtering to the local user's id narrows the load to this player's entry. For
            // example, if the board holds 1200 and the local HighScore is 900, HighScore becomes
            // 1200; if the board holds 800, HighScore stays 900.
            board.SetUserFilter(users);
            board.LoadScores((result) =>
            {
                // The board's score replaces Stats.Instance.HighScore only when it is strictly
                // greater.
                if (result && board.localUserScore.value > Stats.Instance.HighScore)
                {
                    // The score value is cast to int because HighScore is an int.
                    Stats.Instance.HighScore = (int)board.localUserScore.value;
                }
            });
        }
    }
}
