/*
 * Counts PlayerDead events, pinning DieTimes at 5 and calling Complete on reaching it. With 2
 * deaths, FullDescription reports 3 remaining.
 */
using System;
using LordeVo;
using UnityEngine;
[Serializable]
public class Die5Times : Mission
{
    public int DieTimes;

    public override void Initialize()
    {
        base.Initialize();

        Text = "Die 5 times";

        AddEvent(Events.PlayerDead, em =>
        {
            if (++DieTimes >= 5)
            {
                DieTimes = 5;
                Complete();
            }
        });
    }

    public override string FullDescription()
    {
        return base.FullDescription() + ". " + (5 - DieTimes) + " remaining";
    }
}
