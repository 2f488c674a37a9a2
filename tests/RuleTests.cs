/*
 * Each test pins one rule or branch: the screen wrap, the power cap, the damage cooldown, what
 * removes hazards and enemies, item drops, enemy drift and fire, spawner stages and bonuses, the
 * record compare, the heal cap and the spawn wait. Where the outcome rests on Random, the test
 * reseeds it just before the frame being checked and replays the same draws itself, so its
 * expected result matches the game's draw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(53.1f, 20f, -53f)]
    [InlineData(-53.1f, -20f, 53f)]
    [InlineData(52.9f, 20f, 52.9f)]
    public void PlayerReappearsAtTheOtherEdgeOnlyWhen80PixelsPastOne(float x, float speed, float expected)
    {
        // The wrap and one frame's move happen in the same frame. From 53.1 at speed 20 the player
        // lands at −53 + 20/60 ≈ −52.667; from 52.9 there is no wrap, giving ≈ 53.233.
        var player = Quiet("Main2");
        player.GetComponent<PlayerController>().movingSpeed = speed;
        player.transform.position = new Vector3(x, 0, -60);
        Engine.Frame(1 / 60f);
        Assert.Equal(expected + speed / 60, player.transform.position.x, 3);
    }

    [Fact]
    public void PowerStopsAtTwoAndThenGivesTenPoints()
    {
        // Three power items one after another: the first two raise PowerUp to 2 and the interval
        // to 2 / 1.5 / 1.5 ≈ 0.889, each with the power-up sound; the third gives 10 points
        // instead.
        var player = Quiet("Main2", firing: true);
        for (int i = 0; i < 3; i++)
        {
            At(Items[1], player);
            Engine.Frame(1 / 60f);
        }
        var controller = player.GetComponent<PlayerController>();
        Assert.Equal(2, controller.PowerUp);
        Assert.Equal(2 / 1.5f / 1.5f, controller.bulletInterval, 4);
        Assert.Equal("SCORE:10", ScoreText);
        Assert.Equal(2, player.GetComponent<AudioSource>().played.Count(c => c == controller.PowerUPSound));
    }

    [Fact]
    public void PlayerIsNotHurtAgainUntilDeadtimeHasPassed()
    {
        // A hit right after start does nothing, and a hit at 1.6 s costs 0.3. A hit 1.4 s later
        // does nothing, and one 0.1 s after that costs 0.3 again. Rounding to four places lets the
        // floats compare exactly.
        var player = Quiet("Main2");
        var energies = new List<float>();
        foreach (var wait in new[] { 0, 1.6f, 1.4f, 0.1f })
        {
            Run(wait);
            At(EnemyShot, player);
            Engine.Frame(1 / 60f);
            energies.Add(Hud.playerEnergy);
        }
        Assert.Equal(new[] { 1, 0.7f, 0.7f, 0.4f }, energies.Select(e => (float)System.Math.Round(e, 4)));
    }

    [Fact]
    public void HazardVanishesOnAPlayerShotOrAWall()
    {
        var player = Quiet("Main2");
        // A player shot placed on an enemy shot removes both. A second enemy shot is pushed toward
        // BottomWall and must be gone within 0.5 s; energy staying at 1 shows none of them reached
        // the player.
        var shotDown = At(EnemyShot, player, dz: 50);
        var playerShot = At(player.GetComponent<PlayerController>().bulletPrefab[0], shotDown);
        var falling = At(EnemyShot, Find("BottomWall"), dz: 60);
        falling.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -40);
        Run(0.5f);
        Assert.False(Alive(shotDown));
        Assert.False(Alive(playerShot));
        Assert.False(Alive(falling));
        Assert.Equal(1f, (float)Hud.playerEnergy);
    }

    [Fact]
    public void EnemyDiesWhenLifeReachesZeroHurtsThePlayerAndAWallRemovesItWithoutScore()
    {
        var player = Quiet("Main2");
        var shot = player.GetComponent<PlayerController>().bulletPrefab[0];
        // enemies[4] survives one shot without scoring, and the second shot kills it for 50. After
        // the 1.6 s wait, an enemy touching the player costs 0.3 but stays, while one at
        // BottomWall is removed with no score and no explosion.
        var tough = At(enemies[4], player, dz: 100);
        Engine.Frame(1 / 60f);
        At(shot, tough);
        Engine.Frame(1 / 60f);
        Assert.True(Alive(tough));
        Assert.Equal("SCORE:0", ScoreText);
        At(shot, tough);
        Engine.Frame(1 / 60f);
        Assert.False(Alive(tough));
        Assert.Equal("SCORE:50", ScoreText);

        Run(1.6f);
        var toucher = At(enemies[1], player);
        var leaver = At(enemies[1], Find("BottomWall"));
        Engine.Frame(1 / 60f);
        Assert.Equal(0.7f, (float)Hud.playerEnergy, 4);
        Assert.True(Alive(toucher));
        Assert.False(Alive(leaver));
        Assert.Equal("SCORE:50", ScoreText);
        Assert.Equal(0, Count("Explosion(Clone)"));
    }

    // Rock: 1 in kakuritu on 0; Enemy and Enemy3: 1 in 7 on 1; Enemy2: always.
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void KilledEnemyDropsAnItemExactlyOnItsRoll(int index)
    {
        var player = Quiet("Main2");
        var shot = player.GetComponent<PlayerController>().bulletPrefab[0];
        int drops = 0;
        for (int seed = 0; seed < 30; seed++)
        {
            var enemy = At(enemies[index], player, dz: 120);
            Engine.Frame(1 / 60f);
            // The enemy is placed and started before the reseed, so its own draws cannot shift the
            // sequence. Reseeding to the same seed before the kill makes the drop roll equal the
            // one computed here; the final range asks for at least one drop in 30, and for a miss
            // unless the enemy always drops.
            Random.InitState(seed);
            bool roll = index == 3 || (index == 0 ? Random.Range(0, enemy.GetComponent<HorizontalDropEnemy>().kakuritu) == 0 : Random.Range(0, 7) == 1);
            Random.InitState(seed);
            int before = Engine.objects.Count(o => o.tag == "Item");
            At(shot, enemy);
            Engine.Frame(1 / 60f);
            int dropped = Engine.objects.Count(o => o.tag == "Item") - before;
            Assert.Equal(roll ? 1 : 0, dropped);
            drops += dropped;
        }
        Assert.InRange(drops, 1, index == 3 ? 30 : 29);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(2, 1)]
    [InlineData(3, 1)]
    public void EnemiesDriftByMoveXAndFireOnTheirTimerButRocksNever(int index, int shots)
    {
        // x is read after the enemy's first frame; 60 frames later it must have moved 60 × MoveX,
        // so MoveX is a step per frame. After 3.1 s more, the rock has played no sound and the
        // others exactly one.
        var player = Quiet("Main2");
        var enemy = At(enemies[index], player, dz: 130);
        Engine.Frame(1 / 60f);
        float x = enemy.transform.position.x;
        Run(1);
        Assert.Equal(x + 60 * (float)((dynamic)enemy.GetComponent<MonoBehaviour>()).MoveX, enemy.transform.position.x, 3);
        Run(3.1f);
        Assert.Equal(shots, enemy.GetComponent<AudioSource>().played.Count);
    }

    [Theory]
    [InlineData("Main2", 110, 0.008f, 1.1f, 2.45f, 16)]
    [InlineData("Main2", 210, 0.013f, 1.2f, 1.95f, 16)]
    [InlineData("Main2", 370, 0.018f, 1.3f, 1.3f, 16)]
    [InlineData("Main", 100, 0.008f, 1.1f, 2.5f, 6)]
    [InlineData("Main", 300, 0.013f, 1.2f, 1.5f, 6)]
    [InlineData("Main", 600, 0.018f, 1.3f, 1.5f, 6)]
    public void SpawnerStageSpeedsUpTheBackgroundUnlocksAnEnemyAndShrinksTheWait(string scene, int count, float speed, float pitch, float spawnTime, int hidden)
    {
        Load(scene);
        Object.Destroy(GameObject.FindWithTag("Player"));
        // One empty frame lets the scene's objects begin before the counter is set.
        Engine.Frame(0);
        // With the counter one below the stage value, the 5-second frame spawns across it. For
        // Main2, MinSpawnTime is max(0.3, 1 − count/400): 0.725 at 110, 0.475 at 210 and the 0.3
        // floor at 370.
        Spawner.EnemyCounter = count - 1;
        Engine.Frame(5);
        var background = GameObject.FindWithTag("BackGround");
        Assert.Equal(speed, background.GetComponent<BackGroudScroll>().speed);
        Assert.Equal(pitch, background.GetComponent<AudioSource>().pitch);
        Assert.Equal(hidden, (int)Spawner.hiddenEnemy);
        Assert.Equal(spawnTime, (float)Spawner.SpawnTime, 4);
        if (scene == "Main2")
        {
            Assert.Equal(System.Math.Max(0.3f, 1 - count / 400f), (float)Spawner.MinSpawnTime, 4);
        }
    }

    [Fact]
    public void HeatUpUnlocksOneMoreEnemyKind()
    {
        Load("Main2");
        Object.Destroy(GameObject.FindWithTag("Player"));
        Engine.Frame(0);
        // After HeatUP, half-second frames run until nine enemies have spawned. The names must
        // include the fourth kind, enemies[3], beyond the three that Main2 starts with.
        Find("EnemySpawn").SendMessage("HeatUP");
        var names = new HashSet<string>();
        while (Spawner.EnemyCounter < 9)
        {
            Engine.Frame(0.5f);
            names.UnionWith(Engine.objects.Where(o => o.tag == "Enemy").Select(o => o.name));
        }
        Assert.Subset(enemies.Take(4).Select(e => e.name + "(Clone)").ToHashSet(), names);
        Assert.Contains(enemies[3].name + "(Clone)", names);
        // Past all 17 milestones as well, no kind is left to unlock and the spawning goes on.
        for (int frame = 0; frame < 4000 && Spawner.EnemyCounter < 800; frame++)
        {
            Engine.Frame(0.5f);
        }
        Assert.Equal(800, Spawner.EnemyCounter);
    }

    // The spawn rolls the x, the enemy and then the bonus: 0, 100, 200, 7 and (EnemySpawn only) 8 bring one.
    [Theory]
    [InlineData("Main2", 0, "King")]
    [InlineData("Main2", 100, "Hart")]
    [InlineData("Main2", 200, "Tresure")]
    [InlineData("Main2", 7, "Star")]
    [InlineData("Main2", 8, "Niku")]
    [InlineData("Main2", 9, null)]
    [InlineData("Main", 7, "Star")]
    [InlineData("Main", 8, null)]
    public void SpawnerSendsABonusOnItsRollOf350(string scene, int roll, string bonus)
    {
        int unlocked = scene == "Main2" ? 3 : 13;
        // The search replays the spawn's draws for each seed: the x, the enemy pick over the
        // unlocked count (3 or 13), and then the 350 roll. It keeps the first seed whose roll
        // equals the wanted value.
        int seed = Enumerable.Range(0, 1000000).First(s =>
        {
            Random.InitState(s);
            Random.Range(0.05f, 0.95f);
            Random.Range(0, unlocked);
            return Random.Range(0, 350) == roll;
        });
        Load(scene);
        Object.Destroy(GameObject.FindWithTag("Player"));
        // A second empty frame starts what the first may have spawned, so that only the spawn draws.
        Engine.Frame(0);
        Engine.Frame(0);
        // Reseeding right before the spawning frame makes the spawner draw the same sequence, so
        // exactly the expected bonus, or none, is live afterward.
        Random.InitState(seed);
        Engine.Frame(5);
        var bonuses = new[] { "King", "Hart", "Tresure", "Star", "Niku" }.Select(n => n + "(Clone)");
        Assert.Equal(bonus == null ? new string[0] : new[] { bonus + "(Clone)" }, Engine.objects.Select(o => o.name).Where(bonuses.Contains));
    }

    [Theory]
    [InlineData("Main2", "Player HighScore2", "GameOver2")]
    [InlineData("Main", "Player HighScore", "GameOver")]
    public void ScoreEqualToTheBestIsNoNewRecord(string scene, string key, string result)
    {
        // The preset best equals the score, so the game must go to GameOver rather than NewRecord
        // and leave the saved 50 as it is; 4.1 s covers the 4-second delay.
        PlayerPrefs.SetInt(key, 50);
        Quiet(scene);
        Hud.GetScore(50);
        GameObject.FindWithTag("Player").SendMessage("GameOver");
        Run(4.1f);
        Assert.Equal(result, Application.loadedLevelName);
        Assert.Equal(50, PlayerPrefs.GetInt(key));
    }

    [Theory]
    [InlineData("Main2")]
    [InlineData("Main")]
    public void HealStopsAtFullEnergy(string scene)
    {
        var player = Quiet(scene);
        // 0.9 plus the 0.3 heal would give 1.2, which must be held at 1.
        Hud.playerEnergy = 0.9f;
        At(Items[0], player);
        Engine.Frame(1 / 60f);
        Assert.Equal(1f, (float)Hud.playerEnergy);
    }

    [Fact]
    public void SimpleSpawnerWaitFallsBelowTheInspectorMinSpawnTimeAsEnemiesSpawn()
    {
        Load("Main");
        Object.Destroy(GameObject.FindWithTag("Player"));
        // MinSpawnTime is read before any frame. Gaps are measured in 0.05 s frames between spawns
        // 200 and 300, and at least one gap must fall below that value by more than 0.01.
        float minSpawnTime = Spawner.MinSpawnTime, time = 0, lastSpawn = 0, counted = 0;
        var waits = new List<float>();
        while (Spawner.EnemyCounter < 300)
        {
            Engine.Frame(0.05f);
            time += 0.05f;
            if (Spawner.EnemyCounter != counted)
            {
                if (counted >= 200)
                {
                    waits.Add(time - lastSpawn);
                }
                lastSpawn = time;
                counted = Spawner.EnemyCounter;
            }
        }
        Assert.Contains(waits, wait => wait < minSpawnTime - 0.01f);
    }
}
