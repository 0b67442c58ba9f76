/*
 * Checks play on a stage built by Example: ship movement and shots, enemy lines, spawning, enemy
 * fire, background scroll, path following, power-ups, lives, clearing a stage and endless
 * spawning. Most tests start from QuietStage, so only the objects they add fire. They advance the
 * host by steps or seconds and find objects by tag and name through Named and Shots.
 * AssertFiresWith checks which fire component alone is enabled.
 */
using System;
using System.Collections.Generic;
using LordeVo;
using UniRx;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    [Fact]
    public void ShipFollowsTheDragInViewAndShadowFiresTwoShots()
    {
        // Sprite 3 selects the shadow ship, which fires two shots at once.
        Player.CurrentSprite = 3;
        Example.Launch(DataPath);
        Example stage = Example.BuildStage("Stage2");
        Host.Step();
        Assert.Same(stage.Ship.GetComponent<Player>().ShadowSprite, stage.Ship.GetComponent<SpriteRenderer>().sprite);
        // A drag of 140 points right and 100 points up the screen must leave the ship at (3.5,
        // -10).
        Host.Touch(240, 400);
        Host.Step();
        Host.Touch(380, 300);
        Host.Step();
        Assert.Equal(3.5f, stage.Ship.transform.position.x, 3);
        Assert.Equal(-10f, stage.Ship.transform.position.y, 3);
        Host.Run(0.3f);
        List<Move> shots = Shots();
        // The two shots sit 0.1 on either side of the ship's x of 3.5, and within 2.5 s more both
        // are gone.
        Assert.Equal(3.6f, shots[0].transform.position.x, 3);
        Assert.Equal(3.4f, shots[1].transform.position.x, 3);
        Host.Run(2.5f);
        Assert.True(shots[0] == null && shots[1] == null);
    }

    [Fact]
    public void LineEnemiesExplodeDropThePowerUpAndRammingHurtsBoth()
    {
        Example stage = QuietStage();
        // A line spawner at x 4 makes three enemies worth 10 points each, from a prefab built out
        // of a scene enemy.
        SpawnEnemiesLine line = Example.Body(new GameObject("Line"), "Untagged", new Vector3(4, 11, 0), Example.Blank(50, 50)).AddComponent<SpawnEnemiesLine>();
        line.EnemyUFO = Prefab(Example.Enemy(Vector3.zero, 10)).transform;
        line.PowerUp = Host.Prefab("PowerUP").transform;
        line.MaxEnemySpawn = 3;
        int kills = 0;
        IDisposable counting = EventManager.GetObservable(Events.KillEnemy).Subscribe(message => kills++);
        Host.Run(2);
        // The x > 3 filter picks the line's enemies out of all tagged enemies.
        GameObject[] enemies = Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), enemy => enemy.transform.position.x > 3);
        Assert.Null(enemies[1].GetComponent<Enemy>().PowerUP);
        Vector3 position = enemies[2].transform.position;
        // Killing the third enemy fires one KillEnemy, adds its 10 points and drops the PowerUP
        // where it stood, while the second enemy carries no power-up.
        enemies[2].GetComponent<Health>().Damage(1);
        Host.Step();
        counting.Dispose();
        Assert.True(enemies[2] == null && kills == 1);
        Assert.Equal(10, PlayerDataManager.Instance.Score);
        Assert.Equal(position, Named("PowerUP")[0].transform.position);
        // The kill leaves one Smoke and one Fire object, and both are gone within 1.1 s.
        Assert.True(Named("Smoke").Count == 1 && Named("Fire").Count == 1);
        Host.Run(1.1f);
        Assert.True(Named("Smoke").Count == 0 && Named("Fire").Count == 0);
        // Moving the ship onto the kill spot rams the first two enemies, destroying both and
        // costing a life, which leaves 2.
        stage.Ship.transform.position = position;
        Host.Step();
        Assert.True(enemies[0] == null && enemies[1] == null && Player.NumberOfLives == 2);
    }

    [Fact]
    public void SpawnWakesTheEnemyInViewForTeleporterAndRotation()
    {
        QuietStage();
        GameObject enemy = Example.Enemy(new Vector3(4, 11, 0), 10);
        Teleporter teleporter = enemy.AddComponent<Teleporter>();
        RotateInfinity rotation = enemy.AddComponent<RotateInfinity>();
        Host.Step();
        // Spawn keeps Teleporter and RotateInfinity off until it removes itself within a second.
        // By then the enemy has come down from y 11 to between -5.8 and -3.
        Assert.False(teleporter.enabled || rotation.enabled);
        Assert.True(Host.Run(1, () => enemy.GetComponent<Spawn>() == null));
        Assert.True(teleporter.enabled && rotation.enabled);
        Assert.InRange(enemy.transform.position.y, -5.8f, -3f);
        Host.Run(1.1f);
        // 1.1 s more of rotation brings z to 180.2 degrees.
        Assert.Equal(180.2f, enemy.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void EnemiesShootTowardThePlayer()
    {
        QuietStage();
        Transform shot = Example.ShotPrefab();
        shot.GetComponent<Move>().speed = Vector2.zero;
        GameObject gunner = new GameObject("Gunner");
        gunner.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
        FireFoward forward = gunner.AddComponent<FireFoward>();
        forward.shot = shot;
        forward.isEnemy = true;
        FireThreeShots three = gunner.AddComponent<FireThreeShots>();
        three.shot = shot;
        three.direction = new Vector2(0, -2);
        RandomFire random = gunner.AddComponent<RandomFire>();
        random.Shot = shot;
        random.ShotChance = 1;
        Host.Run(0.5f);
        three.Fire();
        Host.Run(1.5f);
        List<Move> shots = Shots();
        // Shots expected by direction y: three at -2, exactly one at -1 and at least five below
        // -2.9. All of them are enemy shots with x in [-1, 1].
        Assert.Equal(3, shots.FindAll(move => move.direction.y == -2).Count);
        Assert.Single(shots.FindAll(move => move.direction.y == -1));
        Assert.True(shots.FindAll(move => move.direction.y < -2.9f).Count >= 5);
        Assert.True(shots.TrueForAll(move => move.GetComponent<Shot>().isEnemy && Math.Abs(move.direction.x) <= 1));
    }

    [Fact]
    public void BackgroundScrollsInALoopUntilGameOver()
    {
        QuietStage();
        GameObject background = new GameObject("Background");
        Scroll scroll = background.AddComponent<Scroll>();
        scroll.Speed = new Vector2(0, 10);
        scroll.Direction = new Vector2(0, -1);
        Transform[] parts = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Each part is 1000 pixels tall at y scale 2. After one step they are 20 apart, so
            // Scroll lays them end to end, and as they move down each one in turn is placed above
            // the other.
            parts[i] = Example.Body(new GameObject("Part"), "Untagged", new Vector3(0, 5 * i, 0), Example.Blank(480, 1000)).transform;
            parts[i].localScale = new Vector3(1, 2, 1);
            parts[i].SetParent(background.transform);
        }
        Host.Step();
        Assert.Equal(20f, parts[1].position.y - parts[0].position.y, 3);
        Assert.True(Host.Run(3, () => parts[0].position.y > parts[1].position.y));
        Assert.Equal(20f, parts[0].position.y - parts[1].position.y, 3);
        Assert.True(Host.Run(3, () => parts[1].position.y > parts[0].position.y));
        // GameOver stops the scrolling, so the part stays still over the next half second.
        EventManager.Publish(Events.GameOver);
        float stopped = parts[1].position.y;
        Host.Run(0.5f);
        Assert.Equal(stopped, parts[1].position.y);
    }

    [Fact]
    public void FollowerGoesAlongThePathInOrder()
    {
        Vector3[] points = { new Vector3(2, 0, 0), new Vector3(2, 2, 0), new Vector3(0, 2, 0) };
        // Points are made last to first, so only their Position index, not their creation order,
        // can give the visiting order.
        for (int i = points.Length - 1; i >= 0; i--)
        {
            Example.Body(new GameObject("Point"), "PathData", points[i], null).AddComponent<PathData>().Position = i;
        }
        GameObject follower = new GameObject("Follower");
        follower.AddComponent<GoToPosition>().velocity = 10;
        follower.AddComponent<FollowPath>();
        follower.AddComponent<Light>();
        foreach (Vector3 point in points)
        {
            Assert.True(Host.Run(1, () => (follower.transform.position - point).magnitude < 0.01f));
        }
    }

    [Fact]
    public void PowerUpsSwitchTheFireUntilTheyEnd()
    {
        Example stage = QuietStage();
        Transform shot = Example.ShotPrefab();
        PickUp(stage.Ship).AddComponent<PowerUPDoubleShot>().Shot = shot;
        Host.Step();
        AssertFiresWith<DoubleFire>(stage.Ship);
        // Double fire lasts between 4.9 and 5.1 s, and then plain Fire is back on.
        Host.Run(4.9f);
        AssertFiresWith<DoubleFire>(stage.Ship);
        Host.Run(0.2f);
        AssertFiresWith<Fire>(stage.Ship);
        PickUp(stage.Ship).AddComponent<PowerUPPowerShot>().Shot = shot;
        Host.Step();
        AssertFiresWith<PowerFire>(stage.Ship);
        // A new pick-up replaces the current power fire straight away.
        PickUp(stage.Ship).AddComponent<PowerUPTripleShot>().Shot = shot;
        Host.Step();
        AssertFiresWith<TripleFire>(stage.Ship);
        // After a hit and 2.1 s, triple fire has given way to plain Fire.
        ShootAt(stage.Ship);
        Host.Run(2.1f);
        AssertFiresWith<Fire>(stage.Ship);
    }

    [Fact]
    public void HitsCostLivesAndTheLastEndsTheGame()
    {
        Player.NumberOfLives = 2;
        Example stage = QuietStage();
        EventManager.Publish(Events.AddScore, new ScoreEventMessage(30));
        ShootAt(stage.Ship);
        Host.Step();
        // One hit brings the lives from 2 to 1, with the first life icon on and the second off.
        Assert.True(Player.NumberOfLives == 1 && stage.Lives[0].enabled && !stage.Lives[1].enabled);
        SpriteRenderer sprite = stage.Ship.GetComponent<SpriteRenderer>();
        // Within 2.1 s the ship is back at (0, -9.4) and shown see-through, and while it is, a
        // shot costs no life.
        Assert.True(Host.Run(2.1f, () => stage.Ship.transform.position == new Vector3(0, -9.4f, 0)));
        Host.Step();
        Assert.True(sprite.color.a < 1);
        ShootAt(stage.Ship);
        Host.Step();
        Assert.Equal(1, Player.NumberOfLives);
        // After 4 s the alpha is back to 1, and the next shot, on the last life, opens the
        // game-over screen with score and hiscore at 30.
        Host.Run(4);
        Assert.Equal(1f, sprite.color.a);
        ShootAt(stage.Ship);
        Host.Step();
        GameOverUI gameOver = stage.GameOver;
        Assert.True(gameOver.GameOverImage.activeInHierarchy && gameOver.RetryButton.gameObject.activeInHierarchy && gameOver.MenuButton.gameObject.activeInHierarchy);
        Assert.Equal("30", gameOver.ScoreText.text);
        Assert.Equal("30", gameOver.HiScoreText.text);
        Assert.Equal(30, PlayerDataManager.Instance.HiScore);
        Assert.Equal("Banner shown", Host.Logs[Host.Logs.Count - 1]);
    }

    [Fact]
    public void ClearedStageFliesTheShipOffAndLoadsTheNext()
    {
        Player.CurrentStage = 4;
        Example.Launch(DataPath);
        // The banner is shown before the stage is built, so the log can show the stage hiding it.
        AdsHelper.GetInstance().Show();
        Example stage = Example.BuildStage("Stage5");
        stage.Enemies.ForEach(UnityEngine.Object.Destroy);
        int passed = 0;
        IDisposable counting = EventManager.GetObservable(Events.PassStage).Subscribe(message => passed++);
        Host.Step();
        // The HUD shows CurrentStage 4, and clearing it must fire PassStage once, fly the ship
        // above y 10, load Stage5 and set CurrentStage to 5.
        Assert.Equal("Stage 4", stage.StageText.text);
        Assert.True(Host.Logs.IndexOf("Banner hidden") > Host.Logs.IndexOf("Banner shown"));
        Assert.True(Host.Run(8, () => stage.Ship.transform.position.y > 10));
        Assert.False(stage.StageText.gameObject.activeInHierarchy);
        Assert.False(stage.Ship.GetComponent<PlayerMovement>().enabled);
        Assert.True(Host.Run(1, () => Application.loadedLevelName == "Stage5"));
        counting.Dispose();
        Assert.Equal(5, Player.CurrentStage);
        Assert.Equal(1, passed);
    }

    [Fact]
    public void EndlessModeClearsTheStageAndSpawnsFaster()
    {
        Player.RandomPlay = true;
        Example stage = QuietStage();
        RandomPlay random = Example.Hud<RandomPlay>("RandomPlay");
        // Zero weights leave only cruisers to spawn, and PowerUPChance 100 gives every one of them
        // a power-up.
        random.EnemyCruiser = random.EnemyCruiserAlternate = Prefab(Example.Enemy(Vector3.zero, 10));
        random.PowerUP1 = random.PowerUP2 = random.PowerUP3 = Host.Prefab("PowerUP").transform;
        random.LineUFOWeight = random.EnemyCarrierWeight = random.EnemyStarWeight = random.TeleporterWeight = 0;
        random.PowerUPChance = 100;
        random.InitialTimeDelay = 1;
        random.DecreasingStepTimeDelay = 0.8f;
        Host.Run(1);
        Assert.Equal("Endless", stage.StageText.text);
        // Endless mode removes the stage's built enemies within the first second.
        Assert.True(stage.Enemies.TrueForAll(enemy => enemy == null));
        int first = GameObject.FindGameObjectsWithTag("Enemy").Length;
        Host.Run(1);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // With the delay starting at 1 and stepped down by 0.8, the second second must add more
        // than twice as many enemies as the first.
        Assert.True(enemies.Length - first > 2 * first);
        Assert.True(Array.TrueForAll(enemies, enemy => enemy.GetComponent<Enemy>().PowerUP != null));
    }

    // The ship holds its fire; the middle enemy, which fires back, is gone.
    private Example QuietStage()
    {
        Example.Launch(DataPath);
        Example stage = Example.BuildStage("Stage2");
        stage.Ship.GetComponent<Fire>().enabled = false;
        UnityEngine.Object.Destroy(stage.Enemies[1]);
        return stage;
    }

    // A scene object made into a prefab.
    private static GameObject Prefab(GameObject live)
    {
        live.transform.SetParent(Host.Prefab("Prefabs").transform);
        return live;
    }

    /// <summary>
    /// A PowerUP-tagged body at the ship's position, which the ship picks up on the next step.
    /// </summary>
    private static GameObject PickUp(GameObject ship)
    {
        return Example.Body(new GameObject("PowerUP"), "PowerUP", ship.transform.position, Example.Blank(50, 50));
    }

    /// <summary>
    /// Places an enemy shot right on the target, so the next step counts it as a hit.
    /// </summary>
    private static void ShootAt(GameObject target)
    {
        UnityEngine.Object.Instantiate(Example.ShotPrefab(), target.transform.position, Quaternion.identity).GetComponent<Shot>().isEnemy = true;
    }

    /// <summary>
    /// Untagged objects with the given name, used here for shots, PowerUP, Smoke and Fire.
    /// </summary>
    private static List<GameObject> Named(string name)
    {
        return new List<GameObject>(GameObject.FindGameObjectsWithTag("Untagged")).FindAll(found => found.name == name);
    }

    private static List<Move> Shots()
    {
        return Named("Shot").ConvertAll(found => found.GetComponent<Move>());
    }

    /// <summary>
    /// Fails unless T is on the ship and each component whose type name ends in Fire is enabled
    /// exactly when it is a T.
    /// </summary>
    private static void AssertFiresWith<T>(GameObject ship) where T : Behaviour
    {
        Assert.NotNull(ship.GetComponent<T>());
        foreach (Behaviour fire in ship.GetComponents<Behaviour>())
        {
            if (fire.GetType().Name.EndsWith("Fire")) Assert.Equal(fire is T, fire.enabled);
        }
    }
}
