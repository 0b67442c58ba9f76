/*
 * Checks the online leaderboard against a started server. Two players' scores appear ranked in
 * both the arcade and the endless list. The board shows its error text when no server was started.
 * Scores made without a server are kept in scores.dat and sent at a later launch, after which the
 * player has an id and the file is empty.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    [Fact]
    public void HiscoresShowOnTheLeaderboard()
    {
        StartServer();
        Example.Launch(DataPath);
        PlayerDataManager.Instance.SetPlayerNameAndId("Ann", null, false);
        GameOverWith(300);
        Assert.NotNull(PlayerDataManager.Instance.UserId);

        // The reset and a second data path give Bob saved data of his own, so he shows on the
        // board as a player separate from Ann.
        Host.Reset();
        Example.Launch(DataPath + "-bob");
        PlayerDataManager.Instance.SetPlayerNameAndId("Bob", null, false);
        GameOverWith(500);
        Player.RandomPlay = true;
        // Score is zeroed before the endless game, so the endless list must show exactly 200 for
        // Bob.
        PlayerDataManager.Instance.Score = 0;
        GameOverWith(200);

        Leaderboard board = LeaderboardScreen();
        Assert.Equal("1 Bob 500, 2 Ann 300", Rows(board));
        // SwitchLeaderboard flips to the endless list, and the step lets its rows arrive before
        // they are read.
        board.SwitchLeaderboard();
        Host.Step();
        Assert.Equal("1 Bob 200", Rows(board));
        Assert.True(board.PanelEndless.activeSelf);
    }

    [Fact]
    public void LeaderboardShowsItsErrorWithoutServer()
    {
        Example.Launch(DataPath);
        Leaderboard board = LeaderboardScreen();

        Assert.True(board.TextError.activeSelf);
        Assert.False(board.TextLoading.activeSelf);
    }

    [Fact]
    public void HiscoresKeptWithoutServerAreSentAtNextStartUnderOneId()
    {
        Example.Launch(DataPath);
        PlayerDataManager.Instance.SetPlayerNameAndId("Ann", null, false);
        GameOverWith(140);
        PlayerDataManager.Instance.ResetPlayerStatus();
        Player.RandomPlay = true;
        GameOverWith(90);
        // No server has run yet, so no id is set and both scores wait locally.
        Assert.Null(PlayerDataManager.Instance.UserId);

        StartServer();
        Relaunch();
        Host.Step();
        Player.RandomPlay = false;
        PlayerDataManager.Instance.ResetPlayerStatus();
        GameOverWith(320);

        Assert.NotNull(PlayerDataManager.Instance.UserId);
        // The local score file must hold nothing once its kept scores have been sent.
        Assert.Empty((System.Collections.IList)Util.LoadFile("scores.dat"));
        Leaderboard board = LeaderboardScreen();
        Assert.Equal("1 Ann 320", Rows(board));
        board.SwitchLeaderboard();
        Host.Step();
        Assert.Equal("1 Ann 90", Rows(board));
    }
}
