using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : GameTest
{
    [Fact]
    public void ShotEnemyDiesAndScoreShows()
    {
        Example.Launch(DataPath);
        Example stage = Example.BuildStage("Stage2");

        Assert.True(Host.Run(10, () => stage.Enemies[1] == null));
        Host.Step();

        Assert.Equal(10, PlayerDataManager.Instance.Score);
        Assert.Equal("Score: 10 x 1", stage.Score.text);
        Assert.True(stage.Enemies[0] != null && stage.Enemies[2] != null);
    }
}
