/*
 * Checks Leaderboards against the in-memory Play Games platform. Each test adds Stats and
 * Leaderboards on a clean scene and runs one frame, after which the player is expected to be
 * signed in. Scores are then reported, read back through LogIn and shown through the platform's
 * console print.
 */
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class LeaderboardTests : SceneTest
{
    readonly Leaderboards leaderboards;

    public LeaderboardTests()
    {
        var services = new GameObject("Services");
        services.AddComponent<Stats>();
        leaderboards = services.AddComponent<Leaderboards>();
        Frames(1);
    }

    [Fact]
    public void SignInRaisesTheHighScoreToTheBoardScoreOnlyWhenAbove()
    {
        Assert.Contains("Login success", TakeLog());
        Assert.True(Social.localUser.authenticated);
        leaderboards.AddScoreToLeaderBorad(500);

        PlayerPrefs.SetInt("HighScore", 100);
        TakeLog();
        leaderboards.LogIn();
        // The board holds 500 and the prefs hold 100, so sign-in raises HighScore to 500; with 700
        // stored, it stays at 700.
        Assert.Equal(500, Stats.Instance.HighScore);

        PlayerPrefs.SetInt("HighScore", 700);
        leaderboards.LogIn();
        Assert.Equal(700, Stats.Instance.HighScore);
        Assert.DoesNotContain("Update Score", TakeLog());

        leaderboards.LogOut();
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void ScoreIsReportedWhileSignedInAndDroppedWhenSignedOut()
    {
        TakeLog();
        leaderboards.AddScoreToLeaderBorad(300);
        Assert.Equal("Update Score Success", TakeLog().Trim());

        leaderboards.LogOut();
        leaderboards.AddScoreToLeaderBorad(900);
        // While signed out, the platform drops the score and calls back false, and nothing is
        // logged.
        Assert.Empty(TakeLog());

        leaderboards.ShowLeaderBoard();
        Assert.Contains("YOUR_LEADERBOARD_ID: 300", TakeLog());
    }

    [Fact]
    public void ShowLeaderBoardOpensTheBoardAndSendsTheTap()
    {
        leaderboards.ShowLeaderBoard();

        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID", TakeLog());
        Assert.Equal(new[] { "UI-Tap:LeaderboardButton:Success" }, GameAnalytics.Events);
    }
}
