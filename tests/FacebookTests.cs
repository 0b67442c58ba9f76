using Facebook;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : GameTest
{
    [Fact]
    public void LoginKeepsThePlayerMovesTheHiscoresAndShowsThePicture()
    {
        StartServer();
        Example.Launch(DataPath);
        GameOverWith(300);
        FacebookLogin login = Example.Hud<FacebookLogin>("FacebookLogin");
        // Set by hand as the screen's scene would; the picture starts hidden so the test sees
        // signing in show it.
        login.ButtonLogin = new GameObject("ButtonLogin");
        login.ProfileImage = Example.Hud<Image>("ProfileImage");
        login.ProfileImage.gameObject.SetActive(false);
        Host.Step();
        Assert.True(login.ButtonLogin.activeSelf);

        FB.UserId = "10001";
        FB.UserName = "Ann";
        login.LogIn();
        Host.Run(1);

        Assert.False(login.ButtonLogin.activeSelf);
        Assert.Equal("10001", PlayerDataManager.Instance.UserId);
        Assert.True(login.ProfileImage.gameObject.activeSelf);
        Assert.NotNull(login.ProfileImage.sprite);
        // The 300 points scored before signing in show in first place under the Facebook name.
        Assert.Equal("1 Ann 300", Rows(LeaderboardScreen()));
    }

    [Fact]
    public void PostAndInviteCompleteTheirMissionsUnlessCancelled()
    {
        Example.Launch(DataPath);
        PostRecordOnFacebook post = new PostRecordOnFacebook();
        InviteAFrindeOnFacebook invite = new InviteAFrindeOnFacebook();
        post.Initialize();
        invite.Initialize();
        GameOverUI gameOver = Example.Hud<GameOverUI>("GameOverUI");
        FacebookSendRequest request = Example.Hud<FacebookSendRequest>("FacebookSendRequest");
        Host.Step();

        FB.Cancels = true;
        gameOver.PostOnFacebook();
        request.SendRequest();
        // Read before the accepted calls, so it reflects only the cancelled ones.
        bool completedWhenCancelled = post.IsCompleted() || invite.IsCompleted();
        FB.Cancels = false;
        gameOver.PostOnFacebook();
        request.SendRequest();
        post.RemoveEvents();
        invite.RemoveEvents();

        Assert.False(completedWhenCancelled);
        Assert.True(post.IsCompleted());
        Assert.True(invite.IsCompleted());
    }
}
