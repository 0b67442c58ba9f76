/*
 * Mission completed when a PostOnFacebook event arrives. It keeps no progress counter, so its
 * description comes from the base class.
 */
using System;
using LordeVo;
using UniRx;
using UnityEngine;
[Serializable]
public class PostRecordOnFacebook : Mission
{
    public PostRecordOnFacebook()
    {
       
    }

    public override void Initialize()
    {
        base.Initialize();

        AddEvent(Events.PostOnFacebook, em =>
        {
            this.Complete();
        });

        Text = "Post a new Record on Facebook";
    }
}
