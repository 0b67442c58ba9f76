/*
 * Plays out the end of arcade mode. With the stage-ten mission listening, an arcade game scores
 * 100 and Stage10 is loaded with its enemies destroyed. Credits must then load within 30 s, with
 * the mission complete, the ended-game flag set and the hiscore at 100. A swipe down on ship
 * choice must then show the shadow ship sprite.
 */
using LordeVo;
using UnityEngine;
using Xunit;

public class StageTenTests : GameTest
{
    [Fact]
    public void ClearingStageTenEndsTheArcadeGameAndUnlocksTheShadowShip()
    {
        Example.Launch(DataPath);
        PassStage10OnNormal mission = new PassStage10OnNormal();
        mission.Initialize();
        EventManager.Publish(Events.StartArcadeGame);
        EventManager.Publish(Events.AddScore, new ScoreEventMessage(100));
        Player.CurrentStage = 10;
        Application.LoadLevel("Stage10");
        Host.Step();
        Example stage = Example.BuildStage("Credits");
        // With every enemy destroyed the stage is cleared, which in arcade mode at stage 10 leads
        // to Credits.
        stage.Enemies.ForEach(enemy => Object.Destroy(enemy));

        Assert.True(Host.Run(30, () => Application.loadedLevelName == "Credits"));
        mission.RemoveEvents();
        Assert.True(mission.IsCompleted());
        Assert.True(PlayerDataManager.Instance.HasEndedGame);
        Assert.Equal(100, PlayerDataManager.Instance.HiScore);

        GameObject ship = Example.Body(new GameObject("Ship"), "Nave", new Vector3(0, -3.5f, 0), Example.Blank(100, 100));
        ship.AddComponent<GoToPosition>();
        MenuNave menu = Example.Hud<MenuNave>("MenuNave");
        menu.sprite = ship.transform;
        menu.velocity = 50;
        menu.MenuShadow = Example.Blank(100, 100);
        Host.Step();
        menu.SwipeDown();
        Host.Run(1);
        Assert.Same(menu.MenuShadow, ship.GetComponent<SpriteRenderer>().sprite);
    }
}
