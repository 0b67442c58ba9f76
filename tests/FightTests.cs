/*
 * Plays Stage2 until a shot kills enemy 1 and checks the score and its text, then rams enemy 0
 * with the ship on its last life and counts the kill and game-over events.
 */
using System;
using LordeVo;
using UniRx;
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

        // A destroyed enemy compares equal to null, so this waits until enemy 1 dies.
        Assert.True(Host.Run(10, () => stage.Enemies[1] == null));
        Host.Step();

        Assert.Equal(10, PlayerDataManager.Instance.Score);
        Assert.Equal("Score: 10 x 1", stage.Score.text);
        Assert.True(stage.Enemies[0] != null && stage.Enemies[2] != null);

        // Ramming a 1-health enemy on the last life: each one dies once.
        int kills = 0, gameOvers = 0;
        IDisposable countKills = EventManager.GetObservable(Events.KillEnemy).Subscribe(message => kills++);
        IDisposable countGameOvers = EventManager.GetObservable(Events.GameOver).Subscribe(message => gameOvers++);
        Player.NumberOfLives = 1;
        stage.Ship.transform.position = stage.Enemies[0].transform.position;
        Host.Step();
        countKills.Dispose();
        countGameOvers.Dispose();

        Assert.True(stage.Ship == null && stage.Enemies[0] == null);
        // Ten more points come from the rammed enemy.
        Assert.Equal(20, PlayerDataManager.Instance.Score);
        Assert.True(kills == 1 && gameOvers == 1 && Player.NumberOfLives == 0);
    }
}
