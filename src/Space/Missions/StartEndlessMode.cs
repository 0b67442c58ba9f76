/*
 * Completes on a StartRandomGame event, the same event that enables endless-only missions.
 */
using System;
using LordeVo;
using UnityEngine;
[Serializable]
public class StartEndlessMode : Mission
{

    public override void Initialize()
    {
        base.Initialize();

        Text = "Start a game on Endless Mode";

        AddEvent(Events.StartRandomGame, em => { this.Complete(); });
    }
	
}
