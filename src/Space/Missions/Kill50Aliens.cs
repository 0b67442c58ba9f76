/*
 * Mission counted over all modes. Each KillEnemy event raises AliensKilled, and on reaching 50 it
 * is pinned at 50 and Complete runs. With 20 kills it reports 30 remaining.
 */
using System;
using LordeVo;
[Serializable]
public class Kill50Aliens : Mission
{
    public int AliensKilled;

    public override void Initialize()
    {
        base.Initialize();
        Text = "Kill 50 aliens on any mode";
        AddEvent(Events.KillEnemy, (ev) =>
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
