/*
 * Checks missions: the HUD text and icons of the current missions, and kill missions that count
 * only in their own game mode. It also checks that a finished mission group brings the next group,
 * and that the raised multiplier and the new progress come back after a relaunch.
 */
using LordeVo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    [Fact]
    public void MissionsShowProgressAndCompletion()
    {
        Example.Launch(DataPath);
        MissionCompletedUI completed = Example.Hud<MissionCompletedUI>("MissionCompletedUI");
        completed.gameObject.AddComponent<Animator>();
        Text completedText = Example.Hud<Text>("Text");
        // The text is parented under the completed banner, where the test then reads the name of
        // the mission just done.
        completedText.transform.parent = completed.transform;
        Example stage = Example.BuildStage("Stage2");
        Host.Step();

        Assert.Equal("Start a game on Arcade Mode", completedText.text);
        Assert.True(stage.MissionImages[0].gameObject.activeSelf);

        Health ship = stage.Ship.GetComponent<Health>();
        // Two hits with time between them count as two deaths, so 5 - 2 leaves 3 remaining.
        ship.Damage(1);
        Host.Run(6);
        ship.Damage(1);
        Host.Step();

        Assert.Equal("Die 5 times. 3 remaining", stage.Missions[2].text);
        Assert.False(stage.MissionImages[2].gameObject.activeSelf);
    }

    [Fact]
    public void ModeMissionsCountOnlyInTheirMode()
    {
        Kill20AliensOnNormalMode normal = new Kill20AliensOnNormalMode();
        Kill20AliensOnEndlessMode endless = new Kill20AliensOnEndlessMode();
        Kill200Aliens any = new Kill200Aliens();
        Mission[] missions = { normal, endless, any };
        foreach (Mission mission in missions) mission.Initialize();

        // Trace: the first kill comes before any mode start and counts only for the any-mode
        // mission. The next two follow StartArcadeGame and count for the normal and any-mode
        // missions. The last follows StartRandomGame and counts for the endless and any-mode
        // missions, giving 2, 1 and 4.
        EventManager.Publish(Events.KillEnemy);
        EventManager.Publish(Events.StartArcadeGame);
        EventManager.Publish(Events.KillEnemy);
        EventManager.Publish(Events.KillEnemy);
        EventManager.Publish(Events.StartRandomGame);
        EventManager.Publish(Events.KillEnemy);
        foreach (Mission mission in missions) mission.RemoveEvents();

        Assert.Equal(2, normal.AliensKilled);
        Assert.Equal(1, endless.AliensKilled);
        Assert.Equal(4, any.AliensKilled);
    }

    [Fact]
    public void FinishedGroupBringsTheNextAndKeepsProgress()
    {
        Example.Launch(DataPath);
        Example stage = Example.BuildStage("Stage2");
        Host.Step();
        EventManager.Publish(Events.StartRandomGame);
        // Five deaths finish the die mission, and the HUD then shows multiplier 2 and the next
        // group's endless kill mission.
        for (int i = 0; i < 5; i++) EventManager.Publish(Events.PlayerDead);
        Host.Step();

        Assert.Equal("Score: 0 x 2", stage.Score.text);
        Assert.Equal("Kill 20 aliens on endless mode. 20 remaining.", stage.Missions[1].text);

        EventManager.Publish(Events.StartRandomGame);
        EventManager.Publish(Events.KillEnemy);
        // After one endless kill, the relaunch must bring back both the multiplier and the count
        // of 19 remaining.
        Relaunch();

        Assert.Equal(2, PlayerDataManager.Instance.ScoreMultiplier);
        Assert.Equal("Kill 20 aliens on endless mode. 19 remaining.", MissionManager.Instance.CurrentMissions[1].FullDescription());
    }
}
