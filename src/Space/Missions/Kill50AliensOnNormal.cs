/*
 * Counts KillEnemy events toward 50, pinning AliensKilled at 50 and calling Complete on reaching
 * it. The normal-mode base class decides when it is active. With 20 kills it reports 30 remaining.
 */
using System;
using LordeVo;
[Serializable]
public class Kill50AliensOnNormal : MissionOnNormalMode
{

    public int AliensKilled;

    public override void Initialize()
    {
        base.Initialize();
        Text = "Kill 50 aliens on normal mode";
        AddEvent(Events.KillEnemy, (em) =>
        {
            if (++AliensKilled >= 50)
            {
                AliensKilled = 50;
                Complete();
            }
        });
    }

    public override string FullDescription()
    {
        return base.FullDescription() + ". " + (50 - AliensKilled) + " remaining.";
    }

}
