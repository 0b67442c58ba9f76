/*
 * Mission completed by InviteFriend, which FacebookSendRequest publishes only after the dialog
 * reports a sent request.
 */
using System;

using LordeVo;
[Serializable]
public class InviteAFrindeOnFacebook : Mission
{

    public override void Initialize()
    {
        base.Initialize();
        Text = "Invite a friend on facebook";

        AddEvent(Events.InviteFriend, em => {
            Complete();
        });
    }
}
