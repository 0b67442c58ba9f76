/*
 * Shows the game-over screen when a GameOver event arrives and handles its buttons: back to menu,
 * retry, and sharing the score on Facebook. Facebook sharing logs in first when needed, then posts
 * a feed story. A successful, non-cancelled post publishes a PostOnFacebook event.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;
using System.Collections.Generic;
using LordeVo;
using MiniJSON;
using UniRx;

public class GameOverUI : MonoBehaviour {

	public Text ScoreText;
	public Text HiScoreText;
	public Button PostFacebookButton;
	public Button MenuButton;
	public Button RetryButton;

    public GameObject GameOverImage;

    private System.IDisposable eventGameOver;   

	#region ButtonEvents

	public void ReturnMenu() {
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Player status is reset before the scene loads. Random play reloads the current scene, and
	/// any other mode restarts from Stage1.
	/// </summary>
	public void Retry() {
        PlayerDataManager.Instance.ResetPlayerStatus();

        if (Player.RandomPlay) {
            Application.LoadLevel(Application.loadedLevel);
        } else {
            Application.LoadLevel("Stage1");
        }
		
	}
	#endregion
	
	#region Facebook

	public void PostOnFacebook() {

		if(FB.IsLoggedIn) {
                 PostOnFacebookFeed();
        }else {
               // Login asks for email and publish permissions. LoginCallback posts only if the
               // login succeeded.
               FB.Login("email,publish_actions", LoginCallback);
        }
	}

	private void PostOnFacebookFeed() {
        string message = "I made " + PlayerDataManager.Instance.Score + " points. Can you make more points than me?";
        FacebookDelegate shareResult = FeedCallback;
        FB.Feed(
                string.Empty,
                "http://game.example",
                "Checkout my score on War On Earth", 
                message,
                string.Empty,
                "http://images.example/images/facebook_image.jpg",
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                null,
                shareResult
        );
    }

    private void FeedCallback(FBResult result) {
        Util.Log("FeedCallback");

        if (result != null) {

            var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
            object obj = 0;
            // A response with a "cancelled" key counts as no post, so the event is raised only for
            // completed shares.
            if (!dict.TryGetValue("cancelled", out obj)) {
                EventManager.Publish(Events.PostOnFacebook);
            }
        }
    }

    private void LoginCallback(FBResult result) {
        if(FB.IsLoggedIn) {
            PostOnFacebookFeed();
        }
    }
	#endregion

    #region UnityEvents

    void Start() {
        this.eventGameOver = EventManager.GetObservable(Events.GameOver).Subscribe(ShowGameOver);
    }

    void OnDestroy() {
        // Disposing the subscription stops GameOver events from reaching this object after it is
        // destroyed.
        this.eventGameOver.Dispose();
    }

	#endregion
	
	#region PrivateMethods

	/// <summary>
	/// Reveals the hidden game-over elements, fills in the current score and high score, then shows
	/// an ad.
	/// </summary>
	private void ShowGameOver(LordeVo.EventMessage message) {
		GameOverImage.SetActive(true);
		
		ScoreText.gameObject.SetActive(true);
		ScoreText.text = "" + PlayerDataManager.Instance.Score;		
		
		HiScoreText.gameObject.SetActive(true);
		HiScoreText.text = "" + PlayerDataManager.Instance.HiScore;	
		
		MenuButton.gameObject.SetActive(true);
		RetryButton.gameObject.SetActive(true);

		PostFacebookButton.gameObject.SetActive (true);

        AdsHelper.GetInstance().Show();
	}

	#endregion

}
