using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Facebook;
using LordeVo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new install of the game: an empty data folder, nothing in the scene,
// the player's statics as at launch, signed out of Facebook, and no leaderboard server unless it starts one.
public class GameTest : IDisposable
{
    /// <summary>
    /// A new folder per test, so saved data never passes from one test to the next.
    /// </summary>
    protected string DataPath = Path.Combine(Path.GetTempPath(), "woe-tests", Guid.NewGuid().ToString("N"));
    protected LightServer Server;

    public GameTest()
    {
        // The AdsHelper singleton outlives each test, so its state is put back to hidden.
        AdsHelper.GetInstance().Hide();
        Host.Reset();
        Host.DataPath = DataPath;
        Player.CurrentStage = 1;
        Player.NumberOfLives = 3;
        Player.CurrentSprite = 0;
        Player.RandomPlay = false;
        Player.PlaySong = true;
        Player.OpenedOptions = false;
        Player.PlayLastStage = false;
        FB.IsLoggedIn = false;
        FB.Cancels = false;
        // A free port with nothing listening, so posts fail unless the test calls StartServer.
        LightServerClient.ServerUrl = "http://localhost:" + FreePort() + "/";
    }

    public void Dispose()
    {
        Host.Reset();
        if (Server != null) Server.Stop();
    }

    protected static int FreePort()
    {
        // Port 0 lets the system pick a free port. It is released at once, so another process
        // could take it first.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    protected void StartServer()
    {
        int port = FreePort();
        Server = new LightServer(port);
        Server.Start();
        LightServerClient.ServerUrl = "http://localhost:" + port + "/";
    }

    // The next launch of the game over the same data folder.
    protected void Relaunch()
    {
        // Quit runs before Reset, so quit handlers such as PlayerDataManager's save write to the
        // folder first.
        Host.Quit();
        Host.Reset();
        Example.Launch(DataPath);
    }

    // A game that ends with this many points more, as enemies and the last life end it.
    protected static void GameOverWith(int points)
    {
        EventManager.Publish(Events.AddScore, new ScoreEventMessage(points));
        EventManager.Publish(Events.GameOver);
        // One second is longer than the 0.5 s before the hiscore is posted and saved.
        Host.Run(1);
    }

    // The Leaderboard screen, as its scene holds it, once it has loaded.
    protected static Leaderboard LeaderboardScreen()
    {
        Leaderboard board = Example.Hud<Leaderboard>("Leaderboard");
        board.LeaderboardPanel = new GameObject("LeaderboardPanel");
        // Ten rows, as many as the leaderboard returns at most.
        for (int i = 0; i < 10; i++)
        {
            RowLeaderboard row = Example.Hud<RowLeaderboard>("Row");
            row.Position = row.gameObject.AddComponent<Text>();
            row.Name = Example.Hud<Text>("Name");
            row.Score = Example.Hud<Text>("Score");
            row.transform.parent = board.LeaderboardPanel.transform;
            row.gameObject.SetActive(false);
        }
        board.PanelArcade = new GameObject("PanelArcade");
        board.PanelEndless = new GameObject("PanelEndless");
        board.ButtonArcade = new GameObject("ButtonArcade");
        board.ButtonEndless = new GameObject("ButtonEndless");
        board.TextLoading = new GameObject("TextLoading");
        board.TextError = new GameObject("TextError");
        board.TextError.SetActive(false);
        Host.Run(0.1f);
        return board;
    }

    // The rows shown: "position name score", one after another.
    protected static string Rows(Leaderboard board)
    {
        List<string> rows = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            RowLeaderboard row = board.LeaderboardPanel.transform.GetChild(i).GetComponent<RowLeaderboard>();
            if (row.gameObject.activeSelf) rows.Add(row.Position.text + " " + row.Name.text + " " + row.Score.text);
        }
        return string.Join(", ", rows);
    }
}
