/*
 * Sends a Facebook app invite, logging the user in first when needed. After a login started here
 * it publishes FacebookLogin, so other subscribers such as FacebookLogin react, and then sends the
 * request. The response is checked for a "cancelled" key before a "request" key. Only a sent
 * request publishes InviteFriend, the event the invite mission completes on.
 */
using System.Collections.Generic;
using Facebook;
using LordeVo;
using UnityEngine;

public class FacebookSendRequest : MonoBehaviour
{


    public void SendRequest()
    {
        if (FB.IsLoggedIn)
        {
            SendRequestFacebook();
        }
        else
        {
            FB.Login("email,publish_actions", LoginCallback);
        }
    }

    private void SendRequestFacebook()
    {
        FacebookDelegate myDelegate = new FacebookDelegate(appRequestCallback);
        FB.AppRequest("Let's kill some aliens", null, string.Empty, null, null, string.Empty, "Play War On Earth", myDelegate);
    }

    private void LoginCallback(FBResult result)
    {
        // A failed or dismissed login does nothing, so no request is sent.
        if (FB.IsLoggedIn)
        {
            EventManager.Publish(Events.FacebookLogin);
            SendRequestFacebook();
        }
    }

    void appRequestCallback(FBResult result)
    { 
        Util.Log("appRequestCallback");
        if (result != null)
        {
            var responseObject = MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            // Cancellation is checked first so that a cancelled dialog is never counted as an
            // invite.
            if (responseObject.TryGetValue("cancelled", out obj))
            {
                Util.Log("Request cancelled");
            }
            else if (responseObject.TryGetValue("request", out obj))
            {
                Util.Log("Request sent");
                EventManager.Publish(Events.InviteFriend);
            }
        }
    }
}
