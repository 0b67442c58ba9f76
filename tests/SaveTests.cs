/*
 * Checks that the arcade hiscore, the ended-game flag and the score multiplier come back after a
 * relaunch. HiScore is read per mode through Player.RandomPlay, so the endless hiscore is kept
 * apart from the arcade one.
 */
using LordeVo;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void HiscoresEndedGameAndMultiplierSurviveARestart()
    {
        Example.Launch(DataPath);
        GameOverWith(120);
        EventManager.Publish(Events.EndedNormalGame);
        EventManager.Publish(Events.MissionGroupIncresead);
        PlayerDataManager.Instance.ResetPlayerStatus();
        Player.RandomPlay = true;
        GameOverWith(30);

        Relaunch();
        Player.RandomPlay = false;

        Assert.Equal(120, PlayerDataManager.Instance.HiScore);
        Assert.True(PlayerDataManager.Instance.HasEndedGame);
        Assert.Equal(2, PlayerDataManager.Instance.ScoreMultiplier);
        Player.RandomPlay = true;
        Assert.Equal(60, PlayerDataManager.Instance.HiScore); // 30 points times 2
    }
}
