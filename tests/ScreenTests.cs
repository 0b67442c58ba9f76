/*
 * Drives each screen outside play through the test host: sound toggle, splash and title, main
 * menu, credits, ship choice, pause and restart, game-over buttons and the leaderboard test
 * button. Each test builds only the components it needs on HUD objects and fills their public
 * fields with blank sprites or new objects. It then steps or runs the host and checks the loaded
 * level name, active panels, sprites and the static Player state. Menu, Stage, ShipChoice and Drag
 * set up a screen or a touch gesture.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void SoundChoiceIsKeptForTheNextLaunch()
    {
        Image image = Example.Hud<Image>("SoundButton");
        SoundUI sound = image.gameObject.AddComponent<SoundUI>();
        sound.SoundEnabled = Example.Blank(50, 50);
        sound.SoundDisabled = Example.Blank(50, 50);
        AudioSource music = Example.Hud<AudioSource>("Music");
        SoundControl control = music.gameObject.AddComponent<SoundControl>();
        Host.Step();
        Assert.Same(sound.SoundEnabled, image.sprite);
        // Turning EnableSound off must mute the music on the next step.
        control.EnableSound = false;
        Host.Step();
        Assert.True(music.mute);

        // ToggleSound turns song play off and shows the disabled sprite, while the music stays
        // muted.
        sound.ToggleSound();
        Host.Step();
        Assert.False(Player.PlaySong);
        Assert.Same(sound.SoundDisabled, image.sprite);
        Assert.True(music.mute);

        // After Reset, PlaySong is set true, so the assertion below shows the splash reading the
        // kept false choice back.
        Host.Reset();
        Player.PlaySong = true;
        Produtora splash = Example.Hud<Produtora>("Produtora");
        Host.Step();
        Assert.False(Player.PlaySong);
        // Just before TimeToLoadStage no level is loaded, and within 0.2 s after it Title is.
        Host.Run(splash.TimeToLoadStage - 0.1f);
        Assert.Null(Application.loadedLevelName);
        Assert.True(Host.Run(0.2f, () => Application.loadedLevelName == "Title"));
    }

    [Fact]
    public void TitleBlinksAndTouchGoesToMenu()
    {
        Title title = Example.Hud<Title>("Title");
        title.Style = new GUIStyle();
        Host.Step();
        Assert.Contains("Touch to continue", Host.Labels);
        // The label alpha must reach 0 and then 1 again, within five seconds each, so the blink is
        // seen going both ways.
        Assert.True(Host.Run(5, () => title.Style.normal.textColor.a == 0));
        Assert.True(Host.Run(5, () => title.Style.normal.textColor.a == 1));

        // A touch at screen point (240, 400) followed by one step must load Menu.
        Host.Touch(240, 400);
        Host.Step();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuButtonsOpenPanelsAndLevels()
    {
        Example.Launch(DataPath);
        PlayerDataManager.Instance.Score = 50;
        Player.NumberOfLives = 1;
        Player.CurrentStage = 4;
        MenuGUI menu = Menu();
        MissionButton missions = Example.Hud<MissionButton>("MissionButton");
        missions.MissionPanel = new GameObject("MissionPanel");
        Example.Hud<ResetPlayerStatus>("ResetPlayerStatus");
        Host.Step();
        // Merely having ResetPlayerStatus in the scene resets the score to 0, the lives to 3 and
        // the stage to 1 on the first step.
        Assert.Equal(0, PlayerDataManager.Instance.Score);
        Assert.Equal(3, Player.NumberOfLives);
        Assert.Equal(1, Player.CurrentStage);

        missions.HideMissionPanel();
        Assert.False(missions.MissionPanel.activeInHierarchy);
        missions.ShowMissionPanel();
        Assert.True(missions.MissionPanel.activeInHierarchy);

        menu.OpenPanel();
        Assert.True(menu.OptionsPanel.activeInHierarchy);
        // Endless play sets RandomPlay and goes on to ship choice.
        menu.LoadEndlessPlay();
        Host.Step();
        Assert.True(Player.RandomPlay);
        Assert.Equal("MenuNave", Application.loadedLevelName);

        // Menu() builds OptionsPanel inactive, yet after a step this menu shows it and the third
        // menu does not. The expected start state follows the previous menu: opened before the
        // last level load here, closed before the next one there.
        menu = Menu();
        Host.Step();
        Assert.True(menu.OptionsPanel.activeInHierarchy);
        menu.ClosePanel();
        Assert.False(menu.OptionsPanel.activeInHierarchy);
        menu.LoadCredits();
        Host.Step();
        Assert.Equal("Credits", Application.loadedLevelName);

        menu = Menu();
        Host.Step();
        Assert.False(menu.OptionsPanel.activeInHierarchy);
        menu.LoadArcadePlay();
        Host.Step();
        Assert.False(Player.RandomPlay);
        Assert.Equal("MenuNave", Application.loadedLevelName);
    }

    [Fact]
    public void CreditsShowTheirPagesThenLeave()
    {
        CreditsEnd credits = Example.Hud<CreditsEnd>("Credits");
        credits.Nomes = new GUIStyle();
        credits.Feitos = new GUIStyle();
        credits.NextStage = "Menu";
        Host.Step();
        // The first credits page shows exactly these two labels, and each later page must appear
        // within 3.1 s.
        Assert.Equal(new[] { "Programing", "Jordan Vale" }, Host.Labels);
        Assert.True(Host.Run(3.1f, () => Host.Labels.Contains("Art and Game Desing")));
        Assert.True(Host.Run(3.1f, () => Host.Labels.Contains("Developed By")));
        // After 3.9 s more, the last page still shows three labels, and Menu, the NextStage, must
        // load within the next 0.2 s.
        Host.Run(3.9f);
        Assert.Equal(3, Host.Labels.Count);
        Assert.True(Host.Run(0.2f, () => Application.loadedLevelName == "Menu"));
    }

    [Fact]
    public void ShipChoiceCyclesShipsAndFliesToTheStage()
    {
        Example.Launch(DataPath);
        MenuNave menu = ShipChoice();
        // The ship-choice screen shows a banner, which is seen here only through the host log.
        Assert.Contains("Banner shown", Host.Logs);
        SpriteRenderer ship = menu.sprite.GetComponent<SpriteRenderer>();

        // A sideways drag must not move the ship vertically.
        Drag(100, 200, 300, 200);
        Host.Step();
        Assert.Equal(0, menu.sprite.position.y);
        // A drag from y 300 to y 100 must switch the ship to the Japan sprite and finish its move
        // within five seconds.
        Drag(240, 300, 240, 100);
        Assert.True(Host.Run(5, () => ship.sprite == menu.MenuJapan && !menu.sprite.GetComponent<GoToPosition>().isMoving));
        // A drag that starts and ends at the same point acts as a tap, loading Stage1 with sprite
        // 2 chosen.
        Drag(240, 400, 240, 400);
        Assert.True(Host.Run(5, () => Application.loadedLevelName == "Stage1"));
        Assert.Equal(2, Player.CurrentSprite);

        // In endless mode, Go loads one of Stage1 to Stage10, and the opposite drag leaves sprite
        // 1 chosen.
        Player.RandomPlay = true;
        menu = ShipChoice();
        Drag(240, 100, 240, 300);
        menu.Go();
        Assert.True(Host.Run(5, () => Application.loadedLevelName != "MenuNave"));
        Assert.Matches("^Stage([1-9]|10)$", Application.loadedLevelName);
        Assert.Equal(1, Player.CurrentSprite);
    }

    [Fact]
    public void PauseAndRestartTheStage()
    {
        Example.Launch(DataPath);
        PlayerDataManager.Instance.Score = 40;
        Player.NumberOfLives = 2;
        Example stage = Stage("Stage3");
        Image image = Example.Hud<Image>("PauseButton");
        PauseGUI pause = image.gameObject.AddComponent<PauseGUI>();
        pause.PauseSprite = Example.Blank(50, 50);
        pause.ResumeSprite = Example.Blank(50, 50);
        pause.PausePanel = new GameObject("PausePanel");
        pause.PausePanel.SetActive(false);
        RestartUI restart = Example.Hud<RestartUI>("RestartButton");
        Host.Step();

        // Pause stops time, shows the panel and swaps to the resume sprite, and a second toggle
        // undoes all three.
        pause.TogglePause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.PausePanel.activeInHierarchy);
        Assert.Same(pause.ResumeSprite, image.sprite);
        pause.TogglePause();
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.PausePanel.activeInHierarchy);
        Assert.Same(pause.PauseSprite, image.sprite);

        // Restarting from a paused game: the score and lives changed after the stage began go back
        // to 40 and 2, and time runs again.
        pause.TogglePause();
        PlayerDataManager.Instance.Score = 90;
        Player.NumberOfLives = 1;
        restart.RestartStage();
        Host.Step();
        Assert.True(stage.Ship == null);
        Assert.Equal("Stage3", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(40, PlayerDataManager.Instance.Score);
        Assert.Equal(2, Player.NumberOfLives);
    }

    [Fact]
    public void StageButtonsReturnToMenuOrStartOver()
    {
        Example.Launch(DataPath);
        Player.RandomPlay = true;
        Example stage = Stage("Stage7");
        Player.NumberOfLives = 0;
        // In endless mode Retry reloads the same stage with three lives, while in arcade mode it
        // starts over at Stage1.
        stage.GameOver.Retry();
        Host.Step();
        Assert.True(stage.Ship == null);
        Assert.Equal("Stage7", Application.loadedLevelName);
        Assert.Equal(3, Player.NumberOfLives);

        Player.RandomPlay = false;
        Stage("Stage7").GameOver.Retry();
        Host.Step();
        Assert.Equal("Stage1", Application.loadedLevelName);

        Stage("Stage7").GameOver.ReturnMenu();
        Host.Step();
        Assert.Equal("Menu", Application.loadedLevelName);

        Stage("Stage7");
        // Leaving for the menu from a paused stage must also set timeScale back to 1.
        Time.timeScale = 0;
        Example.Hud<GoToMenuUI>("MenuButton").GoToMenu();
        Host.Step();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LeaderboardTestLoadsItsLevel()
    {
        Example.Hud<LightServerClientTest>("LightServerClientTest").Test();
        Host.Step();
        Assert.Equal("LeaderboardsTest", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds a MenuGUI with a new OptionsPanel that starts inactive.
    /// </summary>
    private static MenuGUI Menu()
    {
        MenuGUI menu = Example.Hud<MenuGUI>("MenuGUI");
        menu.OptionsPanel = new GameObject("OptionsPanel");
        menu.OptionsPanel.SetActive(false);
        return menu;
    }

    /// <summary>
    /// Loads the named level, then fills it with Example's Stage8 layout whatever the level name,
    /// stepping after each part.
    /// </summary>
    private static Example Stage(string level)
    {
        Application.LoadLevel(level);
        Host.Step();
        Example stage = Example.BuildStage("Stage8");
        Host.Step();
        return stage;
    }

    /// <summary>
    /// Loads MenuNave and builds the ship choice: a camera tagged MainCamera, a Nave-tagged ship
    /// moved by GoToPosition, and a MenuNave under a Swipe object with three blank ship sprites.
    /// </summary>
    private static MenuNave ShipChoice()
    {
        Application.LoadLevel("MenuNave");
        Host.Step();
        Example.Hud<Camera>("Main Camera").tag = "MainCamera";
        GameObject ship = Example.Body(new GameObject("Ship"), "Nave", Vector3.zero, Example.Blank(100, 100));
        ship.AddComponent<GoToPosition>().velocity = 5;
        MenuNave menu = Example.Hud<MenuNave>("MenuNave");
        menu.gameObject.AddComponent<AudioSource>();
        menu.transform.SetParent(Example.Hud<Swipe>("Swipe").transform);
        menu.sprite = ship.transform;
        menu.velocity = 10;
        menu.MenuUsa = Example.Blank(100, 100);
        menu.MenuBrasil = Example.Blank(100, 100);
        menu.MenuJapan = Example.Blank(100, 100);
        Host.Step();
        return menu;
    }

    /// <summary>
    /// Touch down, move and release, each followed by one step, so each phase of the gesture falls
    /// in its own frame.
    /// </summary>
    private static void Drag(float fromX, float fromY, float toX, float toY)
    {
        Host.Touch(fromX, fromY);
        Host.Step();
        Host.Touch(toX, toY);
        Host.Step();
        Host.Release();
        Host.Step();
    }
}
