/*
 * Completes on a PassStage event once Player.CurrentStage is 6 or more, so the remainder also
 * counts toward 6. At stage 4 it shows 2 stages remaining.
 */
using System;
using LordeVo;
using UnityEngine;
[Serializable]
public class PassStage5OnNormal : MissionOnNormalMode
{

    public override void Initialize()
    {
        base.Initialize();

        Text = "End stage 5 on arcade mode";

        AddEvent(Events.PassStage, (ev) =>
        {
            if (Player.CurrentStage >= 6)
            {
                Complete();
            }
        });    
    }

    public override string FullDescription()
    {
        return Text + ". " + (6 - (Player.CurrentStage > 6 ? 6 : Player.CurrentStage)) + " stages remaining";
    }


}
