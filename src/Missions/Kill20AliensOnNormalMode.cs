/*
 * Counts KillEnemy events toward 20, pinning AliensKilled at 20 and calling Complete on reaching
 * it. The normal-mode base class decides when it is active. With 7 kills it reports 13 remaining.
 */
using System;
using LordeVo;
[Serializable]
public class Kill20AliensOnNormalMode : MissionOnNormalMode
{
    public int AliensKilled;

    public override void Initialize()
    {
        base.Initialize();
        Text = "Kill 20 aliens on normal mode";
        AddEvent(Events.KillEnemy, (em) =>
        {
            if (++AliensKilled >= 20)
            {
                AliensKilled = 20;
                Complete();
            }
        });
    }

    public override string FullDescription()
    {
        return base.FullDescription() + ". " + (20 - AliensKilled) + " remaining.";
    }
}
