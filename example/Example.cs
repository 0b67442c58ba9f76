// The example: does Unity's part for one arcade stage. It builds the stage's objects from the game's own
// classes, with blank placeholder sprites (scenes are not written), drags the ship from side to side while
// frames run, and prints what the screen shows. Run it twice: the second run starts from what the first saved.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A plain holder, not a MonoBehaviour, for the objects BuildStage wires, so that Main can still
/// read the HUD after the frames have run.
/// </summary>
public class Example
{
    public GameObject Ship;
    public Text Score;
    public Text StageText;
    public List<Image> Lives = new List<Image>();
    public Text[] Missions = new Text[3];
    public Image[] MissionImages = new Image[3];
    public GameOverUI GameOver;
    public List<GameObject> Enemies = new List<GameObject>();

    public static void Main(string[] args)
    {
        // The data folder is the first argument if one is given, else a fixed WarOnEarth folder
        // under the system temp path, so repeated runs share the same saved files.
        Launch(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "WarOnEarth"));
        Console.WriteLine("Saved hiscore: " + PlayerDataManager.Instance.HiScore);
        foreach (Mission mission in MissionManager.Instance.CurrentMissions)
        {
            Console.WriteLine("Saved mission: " + mission.FullDescription() + (mission.IsCompleted() ? " (completed)" : ""));
        }
        // The stage's objects are made between frames, so they get Awake and Start in the first
        // frame of the run below; Stage2 is only handed to VerifyGoal.NextStage.
        Example stage = BuildStage("Stage2");

        float time = 0;
        // Runs for at most 120 simulated seconds, which is 6000 frames of 0.02 s, and stops sooner
        // when the condition holds.
        Host.Run(120, () =>
        {
            time += Host.FrameTime;
            // The condition is checked once per frame, so time grows by one FrameTime per frame
            // and the touch swings between x = 40 and x = 440 pixels at a fixed y of 100; sin(2t)
            // repeats every pi seconds, about 157 frames, and at t = 0.785 s it is at the right
            // edge, 440.
            Host.Touch(240 + 200 * Mathf.Sin(time * 2), 100);
            // Stops early once the loaded level is no longer Stage1 or once the game-over image
            // has been shown.
            return Application.loadedLevelName != "Stage1" || stage.GameOver.GameOverImage.activeSelf;
        });
        Host.Release();

        Console.WriteLine(stage.Score.text);
        // A life counts while its Image is still enabled.
        Console.WriteLine("Lives: " + stage.Lives.FindAll(life => life.enabled).Count);
        for (int i = 0; i < 3; i++)
        {
            // A mission shows as completed when its image object is active; BuildStage starts
            // every such image inactive.
            Console.WriteLine("Mission: " + stage.Missions[i].text + (stage.MissionImages[i].gameObject.activeSelf ? " (completed)" : ""));
        }
        if (stage.GameOver.GameOverImage.activeSelf)
        {
            Console.WriteLine("Game over. Score " + stage.GameOver.ScoreText.text + ", hiscore " + stage.GameOver.HiScoreText.text);
        }
        Console.WriteLine("Level: " + Application.loadedLevelName);
        Host.Quit();
    }

    // What the game keeps across levels, made at launch; then the first stage loads.
    public static void Launch(string dataPath)
    {
        Host.DataPath = dataPath;
        new GameObject("PlayerDataManager").AddComponent<PlayerDataManager>();
        new GameObject("MissionManager").AddComponent<MissionManager>();
        Application.LoadLevel("Stage1");
        // This one frame is needed: the managers were made between frames, so it runs their Awake,
        // which sets their Instance and loads saved data, and its end applies the level load and
        // names the level Stage1, so Main can read all of these right away.
        Host.Step();
    }

    public static Sprite Blank(int width, int height)
    {
        // The sprite covers the whole blank texture of width by height pixels, with its pivot at
        // the centre.
        return Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(.5f, .5f));
    }

    public static GameObject Body(GameObject go, string tag, Vector3 position, Sprite sprite)
    {
        go.tag = tag;
        go.transform.position = position;
        go.AddComponent<SpriteRenderer>().sprite = sprite;
        // Host.physics moves bodies and tests the bounds of each enabled Collider2D for overlaps,
        // so every Body can touch the others.
        go.AddComponent<Collider2D>();
        return go;
    }

    public static Transform ShotPrefab()
    {
        // Made with Host.Prefab, so the shot is not in the scene and gets no Awake until
        // Instantiate clones it. Each call makes a separate prefab, so the ship and the firing
        // enemy do not share one.
        GameObject shot = Body(Host.Prefab("Shot"), "Untagged", Vector3.zero, Blank(10, 30));
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<Move>();
        shot.AddComponent<Shot>();
        shot.AddComponent<KillOnLeaveCamera>();
        return shot.transform;
    }

    public static T Hud<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static GameObject Enemy(Vector3 position, int score)
    {
        GameObject enemy = Body(new GameObject("Enemy"), "Enemy", position, Blank(100, 100));
        // Turned 180 degrees about z, so it faces down the screen toward the ship.
        enemy.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
        enemy.AddComponent<Enemy>().Score = score;
        enemy.AddComponent<Health>();
        enemy.AddComponent<Spawn>();
        return enemy;
    }

    // What an arcade stage holds.
    public static Example BuildStage(string nextStage)
    {
        Example stage = new Example();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        // At orthographic size 10 with the camera at the origin, the view spans y from -10 to 10,
        // so the ship at y = -8 sits near the bottom.
        camera.AddComponent<Camera>().orthographicSize = 10;

        SpecialEffectsHelper effects = Hud<SpecialEffectsHelper>("SpecialEffectsHelper");
        effects.gameObject.AddComponent<AudioSource>();
        effects.Fire = Host.Prefab("Fire").AddComponent<ParticleSystem>();
        effects.Smoke = Host.Prefab("Smoke").AddComponent<ParticleSystem>();
        effects.Flare = Host.Prefab("Flare").AddComponent<ParticleSystem>();
        effects.ExplosionEffect = new AudioClip();

        stage.Ship = Body(new GameObject("Ship"), "Player", new Vector3(0, -8, 0), Blank(100, 100));
        stage.Ship.AddComponent<Rigidbody2D>();
        Player player = stage.Ship.AddComponent<Player>();
        player.UsaSprite = Blank(100, 100);
        player.BrazilSprite = Blank(100, 100);
        player.JapanSprite = Blank(100, 100);
        player.ShadowSprite = Blank(100, 100);
        stage.Ship.AddComponent<PlayerMovement>();
        stage.Ship.AddComponent<Fire>().shot = ShotPrefab();
        stage.Ship.AddComponent<Health>().isEnemy = false;
        stage.Ship.AddComponent<PowerUP>();

        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1 and 2 the enemies go to x = -2, 0 and 2 and y = 11, 12 and 13, all
            // above the top of the view at y = 10.
            stage.Enemies.Add(Enemy(new Vector3(i * 2 - 2, 11 + i, 0), 10));
        }
        // Only the middle enemy shoots: downward, with its own shot prefab, at a fire rate of 1.5.
        Fire fireBack = stage.Enemies[1].AddComponent<Fire>();
        fireBack.shot = ShotPrefab();
        fireBack.isEnemy = true;
        fireBack.direction = new Vector2(0, -1);
        fireBack.fireRate = 1.5f;

        stage.Score = Hud<Text>("ScoreUI");
        stage.Score.gameObject.AddComponent<ScoreUI>();
        LivesUI lives = Hud<LivesUI>("LivesUI");
        // LivesUI holds this same list, so the three images added below are the ones it sees.
        lives.Lives = stage.Lives;
        lives.SpriteLives = new List<Sprite> { player.UsaSprite, player.BrazilSprite, player.JapanSprite, player.ShadowSprite };
        for (int i = 0; i < 3; i++)
        {
            stage.Lives.Add(Hud<Image>("Life"));
        }
        stage.StageText = Hud<Text>("StageUI");
        stage.StageText.gameObject.AddComponent<StageUI>();

        MissionUI missions = Hud<MissionUI>("MissionUI");
        for (int i = 0; i < 3; i++)
        {
            stage.Missions[i] = Hud<Text>("MissionText");
            stage.MissionImages[i] = Hud<Image>("MissionImage");
            // Mission images start hidden; Main reads their active state as "completed".
            stage.MissionImages[i].gameObject.SetActive(false);
        }
        missions.MissionText1 = stage.Missions[0];
        missions.MissionText2 = stage.Missions[1];
        missions.MissionText3 = stage.Missions[2];
        missions.MissionImage1 = stage.MissionImages[0];
        missions.MissionImage2 = stage.MissionImages[1];
        missions.MissionImage3 = stage.MissionImages[2];

        stage.GameOver = Hud<GameOverUI>("GameOverUI");
        stage.GameOver.GameOverImage = new GameObject("GameOverImage");
        stage.GameOver.ScoreText = Hud<Text>("ScoreText");
        stage.GameOver.HiScoreText = Hud<Text>("HiScoreText");
        stage.GameOver.PostFacebookButton = Hud<Button>("PostFacebookButton");
        stage.GameOver.MenuButton = Hud<Button>("MenuButton");
        stage.GameOver.RetryButton = Hud<Button>("RetryButton");
        // Every game-over part starts inactive, so an active GameOverImage is the sign that the
        // game has ended.
        foreach (Component c in new Component[] { stage.GameOver.ScoreText, stage.GameOver.HiScoreText, stage.GameOver.PostFacebookButton, stage.GameOver.MenuButton, stage.GameOver.RetryButton })
        {
            c.gameObject.SetActive(false);
        }
        stage.GameOver.GameOverImage.SetActive(false);

        VerifyGoal goal = Hud<VerifyGoal>("VerifyGoal");
        goal.NextStage = nextStage;
        goal.SpeedPlayer = 5;
        return stage;
    }
}
