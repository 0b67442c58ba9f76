/*
 * Base for arcade-only missions: StartArcadeGame enables them and StartRandomGame disables them.
 */
using System;
using LordeVo;
using UnityEngine;
[Serializable]
public class MissionOnNormalMode : Mission
{

    public override void Initialize()
    {
        base.Initialize();
        EnableOnEvent(Events.StartArcadeGame);
        DisableOnEvent(Events.StartRandomGame);
    }

}
