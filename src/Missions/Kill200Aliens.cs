/*
 * Mission counted over all modes. Each KillEnemy event raises AliensKilled, and on reaching 200 it
 * is pinned at 200 and Complete runs. With 150 kills, FullDescription reports 50 remaining.
 */
using System;
using LordeVo;
[Serializable]
public class Kill200Aliens : Mission
{
    public int AliensKilled;

    public override void Initialize()
    {
        base.Initialize();
        Text = "Kill 200 aliens on any mode";
        AddEvent(Events.KillEnemy, (em) =>
        {
            if (++AliensKilled >= 200)
            {
                AliensKilled = 200;
                Complete();
            }
        });
    }

    public override string FullDescription()
    {
        return base.FullDescription() + ". " + (200 - AliensKilled) + " remaining.";
    }
}
