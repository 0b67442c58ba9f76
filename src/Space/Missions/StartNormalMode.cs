/*
 * Completes on a StartArcadeGame event, the same event that enables arcade-only missions.
 */
using System;
using LordeVo;
[Serializable]
public class StartNormalMode : Mission {

    public override void Initialize()
    {
        base.Initialize();

        Text = "Start a game on Arcade Mode";

        AddEvent(Events.StartArcadeGame, em => { this.Complete(); });
    }
}
