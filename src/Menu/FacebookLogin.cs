/*
 * Manages Facebook sign-in on the menu. Awake subscribes to the FacebookLogin event and then
 * initializes the SDK. The init callback either hides the login button and loads the profile at
 * once, or shows the button. A login through LogIn publishes FacebookLogin, which leads back into
 * OnLoggedIn, so the same profile loading runs for an existing session and for a fresh login.
 * OnLoggedIn requests the 128x128 picture and the user's name one after the other. The name goes
 * to PlayerDataManager together with firstTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using LordeVo;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class FacebookLogin : MonoBehaviour
{

    public GameObject ButtonLogin;
    public Image ProfileImage;

    /// <summary>
    /// Set by LoginCallback and cleared by NameCallback, so it is true only for the first name
    /// lookup after an interactive login; a session already open at startup leaves it false.
    /// </summary>
    private bool firstTime;
    private delegate void LoadPictureCallback(Texture2D texture);
    private IDisposable facebookLoginEvent;

    

    // Use this for initialization
    void Awake()
    {
        facebookLoginEvent = EventManager.GetObservable(Events.FacebookLogin).Subscribe(OnLoggedIn);
        FB.Init(InitFacebook);
    }

    void OnDestroy()
    {
        if (facebookLoginEvent != null)
        {
            facebookLoginEvent.Dispose();
        }
    }

    
    private void InitFacebook()
    {
        if (FB.IsLoggedIn)
        {
            ButtonLogin.SetActive(false);
            Util.Log("Already logged in");
            // OnLoggedIn ignores its message argument, so null is enough for this direct call.
            OnLoggedIn(null);
        }
        else
        {
            ButtonLogin.SetActive(true);
        }
    }

    public void LogIn()
    {
        FB.Login("email,publish_actions", LoginCallback);
    }

    private void LoginCallback(FBResult result)
    {
        Util.Log("LoginCallback");

        firstTime = true;

        if (FB.IsLoggedIn)
        {
            ButtonLogin.SetActive(false);
            EventManager.Publish(Events.FacebookLogin);
        }
    }

    private void OnLoggedIn(EventMessage em)
    {
        Util.Log("Logged in. ID: " + FB.UserId);
        LoadPictureAPI(Util.GetPictureURL("me", 128, 128), ProfileImageCallback);
        FB.API("me?fields=name", HttpMethod.GET, NameCallback);
    }

    private void NameCallback(FBResult result)
    {
        if (result.Error == null)
        {
            Debug.Log("NameCallback");

            IDictionary dict = MiniJSON.Json.Deserialize(result.Text) as IDictionary;

            Debug.Log(dict["name"].ToString());

            PlayerDataManager.Instance.SetPlayerNameAndId(dict["name"].ToString(), FB.UserId, firstTime);
            firstTime = false;
        }
        else
        {
            Debug.Log("Erro on nameCallback");
            Debug.LogError(result.Error);
        }

    }

    void ProfileImageCallback(Texture2D texture)
    {
        Util.Log("ProfileImageCallback");
        if (texture == null)
        {
            // A null texture starts a fresh URL lookup and download with the same callback,
            // repeating until a texture arrives.
            LoadPictureAPI(Util.GetPictureURL("me", 128, 128), ProfileImageCallback);
            return;
        }

        // The rect assumes the texture is the 128x128 size asked for in the picture URL.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 128, 128), new Vector2(.5f, .5f));
        ProfileImage.sprite = sprite;
        ProfileImage.gameObject.SetActive(true);
    }

    IEnumerator LoadPictureEnumerator(string url, LoadPictureCallback callback)
    {
        WWW www = new WWW(url);
        // Waits until the download finishes before handing its texture to the callback.
        yield return www;
        callback(www.texture);
    }

    void LoadPictureAPI(string url, LoadPictureCallback callback)
    {
        // Two steps: the Graph API call returns JSON holding the image URL, and a coroutine then
        // downloads that URL. On error the callback is never invoked.
        FB.API(url, HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Util.LogError(result.Error);
                return;
            }

            var imageUrl = Util.DeserializePictureURLString(result.Text);
            StartCoroutine(LoadPictureEnumerator(imageUrl, callback));
            return;
        });
    }
}
