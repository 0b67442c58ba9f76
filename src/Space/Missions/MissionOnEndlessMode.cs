/*
 * Base for endless-only missions: StartRandomGame enables them and StartArcadeGame disables them.
 */
using System;
using LordeVo;
using UnityEngine;
[Serializable]
public class MissionOnEndlessMode : Mission
{

    public override void Initialize()
    {
        base.Initialize();
        EnableOnEvent(Events.StartRandomGame);
        DisableOnEvent(Events.StartArcadeGame);
    }

}
