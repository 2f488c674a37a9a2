/*
 * Builds each named scene on demand. Load sets the screen size and registers Build with Engine,
 * whose Load clears the live objects and calls Build, also for levels the scripts load later. Play
 * fills the static explosion, items and enemyShots first, because EnemyPrefab and BonusPrefab read
 * them. Templates go through Engine.Prefab, which takes them out of the live scene, so only the
 * copies made by Instantiate run in frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the engine would load them, with the components and Inspector
/// values that the scripts imply. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers paired in Play's IgnoreLayerCollision calls; walls and the camera stay on
    /// layer 0.
    /// </summary>
    public const int PlayerLayer = 8, ShotLayer = 9, EnemyLayer = 10, EnemyShotLayer = 11, ItemLayer = 12;

    // Ordered from easiest to hardest; the spawners unlock them in turn.
    static readonly Type[] enemyKinds = { typeof(HorizontalDropEnemy), typeof(Enemy), typeof(Enemy3), typeof(Enemy2) };
    /// <summary>
    /// Shared by the prefab builders; each Play replaces them.
    /// </summary>
    static GameObject explosion;
    static GameObject[] items, enemyShots;

    public static void Load(string name)
    {
        // With the camera's orthographicSize of 80, 1600 / (2 × 80) gives 10 px a unit, and 900 px
        // is 90 units wide.
        Screen.width = 900;
        Screen.height = 1600;
        // Must be set before Engine.Load, which calls it to build the scene.
        Engine.scenes = Build;
        Engine.Load(name);
    }

    static void Build(string name)
    {
        // An unknown name throws, whether it comes from the command line or from a level a script
        // loads. GameOver builds an empty scene.
        switch (name)
        {
            case "Title":
                new GameObject("StartMenuButton").AddComponent<StartMenuButton>().skin = new GUISkin();
                var highScore = new GameObject("HighScoreScreen").AddComponent<HighScoreScreen>();
                highScore.labelStyle = highScore.labelStyle2 = new GUIStyle();
                highScore.skin = new GUISkin();
                break;
            case "Main":
            case "Main2":
                Play(name == "Main2");
                break;
            case "NewRecord":
                var record = new GameObject("NewRecord").AddComponent<NewRecord>();
                record.scoreText = record.gameObject.AddComponent<Text>();
                break;
            case "NewRecord2":
            case "GameOver2":
            case "Score":
                var label = new GameObject("HighScoreLabel").AddComponent<HighScoreLabel>();
                label.scoreText = label.gameObject.AddComponent<Text>();
                break;
            case "GameOver":
                break;
            default:
                throw new ArgumentException("There is no scene " + name);
        }
    }

    // "Main2" with GameManager and EnemySpawn, "Main" with PlayerHud and SimpleEnemySpawner.
    static void Play(bool main2)
    {
        // Shots pass through the player, enemy shots through enemies, and enemies through each
        // other.
        Physics.IgnoreLayerCollision(PlayerLayer, ShotLayer);
        Physics.IgnoreLayerCollision(EnemyLayer, EnemyShotLayer);
        Physics.IgnoreLayerCollision(EnemyLayer, EnemyLayer);
        foreach (var layer in new[] { ShotLayer, EnemyLayer, EnemyShotLayer, ItemLayer })
        {
            // Items meet only the player and layer-0 objects such as the walls.
            Physics.IgnoreLayerCollision(ItemLayer, layer);
        }

        // 10 px a unit: the screen spans x -45..45 and z -80..80 on the play plane, 80 below the camera.
        var camera = Make("Main Camera", "MainCamera", 0, 0);
        camera.transform.position = new Vector3(0, 80, 0);
        camera.AddComponent<Camera>().orthographicSize = 80;

        // Made first because the player and every enemy prefab refer to it.
        explosion = Engine.Prefab(Make("Explosion", "Untagged", 0, 0));
        explosion.AddComponent<Hanabi>().LifeTime = 0.5f;
        // Order matters: BonusPrefab takes heal from index 0, power-up from 1 and score from 2.
        items = new[] { Item<HealItem>(), Item<PowerUPItem>(), Item<ScoreItem>() };
        items[0].GetComponent<HealItem>().kaihukuRyou = 0.3f;
        items[2].GetComponent<ScoreItem>().okaneRyou = 100;
        enemyShots = new GameObject[3];
        for (int i = 0; i < enemyShots.Length; i++)
        {
            // Shot sizes grow with the index: 1, 2 and 3 units.
            enemyShots[i] = Engine.Prefab(Make("EnemyShot" + i, "EnemyShot", EnemyShotLayer, 1 + i));
            enemyShots[i].AddComponent<Rigidbody>();
            enemyShots[i].AddComponent<ContactHazard>();
        }

        var player = Make("Player", "Player", PlayerLayer, 0);
        player.transform.position = new Vector3(0, 0, -60);
        // CharacterController derives from Collider, so it is the player's 6×1×6 trigger box; Make
        // got size 0 and added no other Collider.
        player.AddComponent<CharacterController>().size = new Vector3(6, 1, 6);
        player.AddComponent<Renderer>();
        player.AddComponent<AudioSource>();
        var controller = player.AddComponent<PlayerController>();
        controller.movingSpeed = 20;
        controller.explodePrefab = explosion;
        controller.ShotSound = Clip("shot");
        controller.PowerUPSound = Clip("power up");
        controller.DamagedSound = Clip("damaged");
        controller.bulletPrefab = new GameObject[3];
        for (int i = 0; i < controller.bulletPrefab.Length; i++)
        {
            controller.bulletPrefab[i] = Engine.Prefab(Make("Shot" + i, "Bullet", ShotLayer, 1 + i));
            controller.bulletPrefab[i].AddComponent<Rigidbody>();
            controller.bulletPrefab[i].AddComponent<Bullet>();
        }

        var gameController = Make("GameController", "GameController", 0, 0);
        gameController.AddComponent<AudioSource>();
        // Set through dynamic because GameManager and PlayerHud are filled through the same field
        // names; a field the chosen type lacks throws at run time.
        dynamic hud = gameController.AddComponent(main2 ? typeof(GameManager) : typeof(PlayerHud));
        hud.scoreText = gameController.AddComponent<Text>();
        hud.bgImage = new Texture2D { name = "bgImage" };
        hud.midImage = new Texture2D { name = "midImage" };
        hud.fgImage = new Texture2D { name = "fgImage" };
        hud.HealSound = Clip("heal");
        hud.MoneySound = Clip("money");

        var background = Make("BackGround", "BackGround", 0, 0);
        background.AddComponent<Renderer>();
        background.AddComponent<AudioSource>();
        background.AddComponent<BackGroudScroll>().speed = 0.003f;

        var enemies = new GameObject[20];
        for (int i = 0; i < enemies.Length; i++)
        {
            // The kinds cycle by i % 4: i = 5 is an Enemy named "Enemy 5", and i = 19 is an
            // Enemy2.
            enemies[i] = EnemyPrefab(enemyKinds[i % enemyKinds.Length].Name + " " + i, enemyKinds[i % enemyKinds.Length], i);
        }
        dynamic spawner = new GameObject("EnemySpawn").AddComponent(main2 ? typeof(EnemySpawn) : typeof(SimpleEnemySpawner));
        spawner.enemy = enemies;
        spawner.MaxSpawnTime = 3f;
        spawner.MinSpawnTime = 1f;
        // Given the stats of the last array slot: Life 1 + 19/4 = 5 and score 200.
        spawner.kingPrefab = EnemyPrefab("King", typeof(Enemy2), 19);
        spawner.hartPrefab = BonusPrefab("Hart", items[0]);
        spawner.tresurePrefab = BonusPrefab("Tresure", items[2]);
        spawner.starPrefab = BonusPrefab("Star", items[1]);
        if (main2)
        {
            spawner.nikuPrefab = BonusPrefab("Niku", items[0]);
        }

        // The side walls are placed by their scripts; the top and bottom walls remove what leaves the screen.
        Wall("LeftBlock", new Vector3(), new Vector3(10, 10, 400)).AddComponent<LeftBlock>();
        Wall("RightBlock", new Vector3(), new Vector3(10, 10, 400)).AddComponent<RightBlock>();
        // TopWall spans z 90 to 190 and BottomWall z −200 to −100, so both lie just past the
        // screen edges at ±80.
        Wall("TopWall", new Vector3(0, 0, 140), new Vector3(400, 10, 100));
        Wall("BottomWall", new Vector3(0, 0, -150), new Vector3(400, 10, 100));
    }

    static GameObject Make(string name, string tag, int layer, float size)
    {
        // Tag and layer are set before any component is added.
        var gameObject = new GameObject(name) { tag = tag, layer = layer };
        // Size 0 leaves the object without a Collider.
        if (size > 0)
        {
            gameObject.AddComponent<Collider>().size = new Vector3(size, size, size);
        }
        return gameObject;
    }

    static GameObject Wall(string name, Vector3 position, Vector3 size)
    {
        // Size 1 only creates the Collider; the next lines resize it and move the wall.
        var wall = Make(name, "Untagged", 0, 1);
        wall.transform.position = position;
        wall.GetComponent<Collider>().size = size;
        return wall;
    }

    static GameObject Item<T>() where T : Component
    {
        // Marked as a prefab before the script is added, so the template's OnEnable does not run;
        // each copy gets its own from Instantiate.
        var item = Engine.Prefab(Make(typeof(T).Name, "Item", ItemLayer, 4));
        item.AddComponent<Rigidbody>();
        item.AddComponent<T>();
        return item;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    // The i-th enemy of the array: tougher, faster and quicker to fire along it.
    static GameObject EnemyPrefab(string name, Type kind, int i)
    {
        var enemy = Engine.Prefab(Make(name, "Enemy", EnemyLayer, 6));
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<AudioSource>();
        dynamic script = enemy.AddComponent(kind);
        // For example, i = 8 gives Life 3, score 90, velocities 840 to 1320 and MaxMoveX 0.09.
        script.Life = 1 + i / 4;
        script.score = 10 * (i + 1);
        script.MinVelocity = 600 + 30 * i;
        script.MaxVelocity = 1000 + 40 * i;
        script.MaxMoveX = 0.05f + 0.005f * i;
        script.explodePrefab = explosion;
        script.ItemPrefab = items;
        if (kind == typeof(HorizontalDropEnemy))
        {
            // A rock: it never fires, and drops an item more often the further along it is.
            script.kakuritu = 6 - i / 4;
            enemy.AddComponent<Stone>();
            enemy.AddComponent<Rolling>().rollSpeed = 5;
            // Returns early, so rocks get no firing values.
            return enemy;
        }
        // At i = 19 the interval runs from 1.55 s to 2.1 s and the bullet velocity is 2950.
        script.MinBulletInterval = 2.5f - 0.05f * i;
        script.MaxBulletInterval = 4f - 0.1f * i;
        script.BulletVelocity = 2000 + 50 * i;
        script.ShotSound = Clip("enemy shot");
        if (kind == typeof(Enemy3))
        {
            // Enemy3 gets all three shot templates; the other kinds get the one at i % 3.
            script.enemyBulletPrefab = enemyShots;
        }
        else
        {
            script.enemyBulletPrefab = enemyShots[i % enemyShots.Length];
        }
        return enemy;
    }

    // A rock that always drops the one item it carries.
    static GameObject BonusPrefab(string name, GameObject item)
    {
        // Index 8 gives the base stats (Life 3, score 90). The rate and item set below then
        // override the rock values, with a new one-item array for each bonus.
        var bonus = EnemyPrefab(name, typeof(HorizontalDropEnemy), 8);
        var rock = bonus.GetComponent<HorizontalDropEnemy>();
        rock.kakuritu = 1;
        rock.ItemPrefab = new[] { item };
        return bonus;
    }
}
