using LordeVo;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void HiscoresEndedGameAndMultiplierSurviveARestart()
    {
        Example.Launch(DataPath);
        Player.RandomPlay = true;
        GameOverWith(30);
        PlayerDataManager.Instance.ResetPlayerStatus();
        Player.RandomPlay = false;
        GameOverWith(120);
        EventManager.Publish(Events.EndedNormalGame);
        EventManager.Publish(Events.MissionGroupIncresead);

        Relaunch();

        Assert.Equal(120, PlayerDataManager.Instance.HiScore);
        Assert.True(PlayerDataManager.Instance.HasEndedGame);
        Assert.Equal(2, PlayerDataManager.Instance.ScoreMultiplier);
        Player.RandomPlay = true;
        Assert.Equal(30, PlayerDataManager.Instance.HiScore);
    }
}
