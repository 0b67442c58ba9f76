/*
 * Completes on EndedNormalGame. The description caps Player.CurrentStage at 10, so stage 7 shows 3
 * stages remaining.
 */
using System;
using LordeVo;
[Serializable]
public class PassStage10OnNormal : MissionOnNormalMode
{

    public override void Initialize()
    {
        base.Initialize();
        Text = "End stage 10 on arcade mode";
        AddEvent(Events.EndedNormalGame, (ev) =>
        {
            Complete();
        });
    }

    public override string FullDescription()
    {
        return Text + ". " + (10 - (Player.CurrentStage > 10 ? 10 : Player.CurrentStage)) + " stages remaining";
    }
}
