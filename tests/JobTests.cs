/*
 * Each test loads a scene through the base helpers and steps frames, mostly 1/60 s each. It then
 * sets input flags or places prefabs next to the player, and asserts on what is drawn, the live
 * objects, the sounds played, the saved PlayerPrefs or the loaded level name. Quiet is used where
 * only placed objects may act, and Load where the spawner has to run. Every test starts from prefs
 * cleared and Random seeded by the base constructor, and the tests run one at a time over shared
 * engine state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of ../shared/JOBS.md, numbered as there.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_TitleDrawsStartButtonAndBestScoreAndItsButtonsLoadTheirScenes()
    {
        // The best score is set before Load, so the first drawn frame already has it to show. The
        // "42" label proves the saved value is read, not a default.
        PlayerPrefs.SetInt("Player HighScore2", 42);
        Load("Title");
        Engine.Frame(1 / 60f);
        // Engine.drawn holds the frame's (kind, rect, text) entries; the start button is an
        // empty-text button with this rectangle at the default screen size.
        Assert.Contains(("button", new Rect(225, 560, 450, 266), ""), Engine.drawn);
        Assert.Contains(Engine.drawn, d => d.kind == "label" && d.text == "HIGH SCORE");
        Assert.Contains(Engine.drawn, d => d.kind == "label" && d.text == "42");
        // After a resize or rotation the screen follows the new size.
        Screen.width = 600;
        Screen.height = 1000;
        Engine.Frame(1 / 60f);
        Assert.Contains(("label", new Rect(0, 200, 600, 166), "HIGH SCORE"), Engine.drawn);
        // After the resize, the click at (300, 400) must reach the start button, and Main2 must be
        // loaded within that same frame.
        Engine.click = new Vector2(300, 400);
        Engine.Frame(1 / 60f);
        Assert.Equal("Main2", Application.loadedLevelName);

        // Reloading Title gives a fresh screen; the click at (700, 200) must reach the button that
        // opens the Score scene.
        Load("Title");
        Engine.click = new Vector2(700, 200);
        Engine.Frame(1 / 60f);
        Assert.Equal("Score", Application.loadedLevelName);
    }

    [Fact]
    public void Job02_ResultScreensShowTheirSavedBestOrZero()
    {
        // PlayerPrefs was emptied by the base constructor, so GameOver2 has no saved best and must
        // show "0".
        Load("GameOver2");
        Engine.Frame(1 / 60f);
        Assert.Equal("0", ScoreText);
        // The two keys get different values, so each NewRecord scene is shown to read only its own
        // key: the "2" scene shows 7, the other shows 5.
        PlayerPrefs.SetInt("Player HighScore2", 7);
        PlayerPrefs.SetInt("Player HighScore", 5);
        Load("NewRecord2");
        Engine.Frame(1 / 60f);
        Assert.Equal("7", ScoreText);
        Load("NewRecord");
        Engine.Frame(1 / 60f);
        Assert.Equal("5", ScoreText);
    }

    [Fact]
    public void Job03_PlayerSlidesAndReversesOnJumpAndTouchAtHeightZero()
    {
        // Quiet has stopped the spawner and held the gun, so only movement acts; starting at y = 5
        // checks that the player is kept at height zero.
        var player = Quiet("Main2");
        player.transform.position = new Vector3(0, 5, -60);
        // Half a second is 30 frames, and ending at x = 10 from 0 means a slide of 20 units per
        // second.
        Run(0.5f);
        Assert.Equal(10, player.transform.position.x, 3);
        Assert.Equal(0, player.transform.position.y);
        // A jump reverses the slide, so 30 more frames bring x from 10 back to 0; a touch then
        // reverses it again, back to 10.
        Engine.jump = true;
        Run(0.5f);
        Assert.Equal(0, player.transform.position.x, 3);
        Engine.touch = true;
        Run(0.5f);
        Assert.Equal(10, player.transform.position.x, 3);
    }

    [Fact]
    public void Job04_PlayerFiresForwardEachIntervalWithTheShotSoundAndAShotGoesOnContact()
    {
        // Firing stays on, so Quiet's single zero-length frame has already fired one shot moving
        // at 100 along z and played the shot sound once.
        var player = Quiet("Main2", firing: true);
        var shot = Find("Shot0(Clone)");
        Assert.Equal(new Vector3(0, 0, 100), shot.GetComponent<Rigidbody>().velocity);
        var sounds = player.GetComponent<AudioSource>().played;
        Assert.Equal(new[] { player.GetComponent<PlayerController>().ShotSound }, sounds);
        // At 1.9 s the first shot is gone and no second sound has played; 0.15 s more passes the
        // interval of 2, giving a second sound and exactly one live shot.
        Run(1.9f);
        Assert.False(Alive(shot));
        Assert.Single(sounds);
        Run(0.15f);
        Assert.Equal(2, sounds.Count);
        Assert.Equal(1, Count("Shot0(Clone)"));
    }

    [Fact]
    public void Job05_PowerItemRaisesPowerAndShortensTheIntervalAndVanishes()
    {
        // The item is placed on the player, so contact comes in the next frame: PowerUp goes from
        // 0 to 1 and the interval of 2 is divided by 1.5, giving about 1.3333.
        var player = Quiet("Main2", firing: true);
        var item = At(Items[1], player);
        Engine.Frame(1 / 60f);
        var controller = player.GetComponent<PlayerController>();
        Assert.Equal(1, controller.PowerUp);
        Assert.Equal(2 / 1.5f, controller.bulletInterval, 4);
        Assert.False(Alive(item));
    }

    [Fact]
    public void Job06_EnemyShotCostsPowerAndEnergyWithSoundAndBlinksAndStays()
    {
        var player = Quiet("Main2");
        var controller = player.GetComponent<PlayerController>();
        // PowerUp 1 lets the hit's loss of power show. The 1.6 s wait is needed because a hit
        // right after start does nothing. One hit takes energy from 1 to 0.7 and hides the
        // renderer, and the shot stays; 1.2 s later the renderer is back on.
        controller.PowerUp = 1;
        Run(1.6f);
        var shot = At(EnemyShot, player);
        Engine.Frame(1 / 60f);
        Assert.Equal(0, controller.PowerUp);
        Assert.Equal(0.7f, (float)Hud.playerEnergy, 4);
        Assert.Contains(controller.DamagedSound, player.GetComponent<AudioSource>().played);
        Assert.False(player.GetComponent<Renderer>().enabled);
        Assert.True(Alive(shot));
        Run(1.2f);
        Assert.True(player.GetComponent<Renderer>().enabled);
    }

    [Theory]
    [InlineData("Main2", "Player HighScore2", "NewRecord2")]
    [InlineData("Main", "Player HighScore", "NewRecord")]
    public void Job07_08_DeathExplodesSavesTheScoreAndLoadsTheResultFourSecondsLater(string scene, string key, string result)
    {
        // 50 points and energy 0.1 mean one 0.3 hit ends the game: the player is removed, one
        // explosion appears and NowScore holds 50.
        var player = Quiet(scene);
        Run(1.6f);
        Hud.GetScore(50);
        Hud.playerEnergy = 0.1f;
        At(EnemyShot, player);
        Engine.Frame(1 / 60f);
        Assert.False(Alive(player));
        Assert.Equal(1, Count("Explosion(Clone)"));
        Assert.Equal(50, PlayerPrefs.GetInt("NowScore"));
        // The result scene must come between 3.9 and 4.1 s after the death. The stored best starts
        // empty, so 50 beats it, is saved under the scene's key and leads to NewRecord.
        Run(3.9f);
        Assert.Equal(scene, Application.loadedLevelName);
        Run(0.2f);
        Assert.Equal(result, Application.loadedLevelName);
        Assert.Equal(50, PlayerPrefs.GetInt(key));
    }

    [Theory]
    [InlineData("Main2")]
    [InlineData("Main")]
    public void Job09_ScoreShowsInTheHudAndStopsAtGameOver(string scene)
    {
        Quiet(scene);
        // SendMessage calls the HUD's handlers by name and the text changes without a frame; after
        // PlayerDead, a further GetScore leaves it at 30.
        GameObject.FindWithTag("GameController").SendMessage("GetScore", 30);
        Assert.Equal("SCORE:30", ScoreText);
        GameObject.FindWithTag("GameController").SendMessage("PlayerDead");
        GameObject.FindWithTag("GameController").SendMessage("GetScore", 5);
        Assert.Equal("SCORE:30", ScoreText);
    }

    [Theory]
    [InlineData("Main2")]
    [InlineData("Main")]
    public void Job10_EnergyBarDrawsThreeTexturesWithTheInnerWidthFollowingEnergy(string scene)
    {
        Quiet(scene);
        // At energy 0.5 and 900 wide, the bar draws bg, mid, then fg. The background is 300 wide,
        // and the inner bar is 0.5 × 900 / 3 − 6 = 144 wide from x = 603; at 600 wide it becomes
        // 94.
        Hud.playerEnergy = 0.5f;
        Engine.Frame(1 / 60f);
        Assert.Equal(new[] { "bgImage", "midImage", "fgImage" }, Engine.drawn.Select(d => d.text));
        Assert.Equal(300, Engine.drawn[0].rect.width);
        Assert.Equal(0.5f * 900 / 3 - 6, Engine.drawn[2].rect.width);
        Assert.Equal(603, Engine.drawn[2].rect.x);
        Screen.width = 600;
        Engine.Frame(1 / 60f);
        Assert.Equal(0.5f * 600 / 3 - 6, Engine.drawn[2].rect.width);
    }

    [Theory]
    [InlineData("Main2")]
    [InlineData("Main")]
    public void Job11_HealItemAddsEnergyWithTheHealSoundAndVanishes(string scene)
    {
        var player = Quiet(scene);
        // A heal adds 0.3, taking 0.5 to 0.8, and its sound plays on the GameController's audio
        // source.
        Hud.playerEnergy = 0.5f;
        var item = At(Items[0], player);
        Engine.Frame(1 / 60f);
        Assert.Equal(0.8f, (float)Hud.playerEnergy, 4);
        Assert.Contains(Hud.HealSound, GameObject.FindWithTag("GameController").GetComponent<AudioSource>().played);
        Assert.False(Alive(item));
    }

    [Theory]
    [InlineData("Main2")]
    [InlineData("Main")]
    public void Job12_ScoreItemAddsItsMoneyWithTheMoneySoundAndVanishes(string scene)
    {
        var player = Quiet(scene);
        // The score starts at 0, so "SCORE:100" is exactly the money item's value.
        var item = At(Items[2], player);
        Engine.Frame(1 / 60f);
        Assert.Equal("SCORE:100", ScoreText);
        Assert.Contains(Hud.MoneySound, GameObject.FindWithTag("GameController").GetComponent<AudioSource>().played);
        Assert.False(Alive(item));
    }

    [Fact]
    public void Job13_EnemyComesDownAndThePlayersShotKillsItForScoreAndAnExplosion()
    {
        // The enemy is placed 30 units ahead. After one frame it moves toward −z, and shots fired
        // since Quiet's frame kill it within 0.5 s for 20 points and a single explosion.
        var player = Quiet("Main2", firing: true);
        var enemy = At(enemies[1], player, dz: 30);
        Engine.Frame(1 / 60f);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.z < 0);
        Run(0.5f);
        Assert.False(Alive(enemy));
        Assert.Equal("SCORE:20", ScoreText);
        Assert.Equal(1, Count("Explosion(Clone)"));
    }

    [Theory]
    [InlineData("Main2", 3)]
    [InlineData("Main", 13)]
    public void Job14_SpawnerSendsUnlockedEnemiesFromTheTopEdge(string scene, int unlocked)
    {
        // Load keeps the spawner, and removing the player keeps shots and deaths out. Over 600
        // frames, each new enemy must be one of the first unlocked prefabs and appear at screen y
        // 1600 with x from 45 to 855.
        Load(scene);
        Object.Destroy(GameObject.FindWithTag("Player"));
        var allowed = enemies.Take(unlocked).Select(e => e.name + "(Clone)").ToList();
        // seen is replaced each frame, so Except yields only the objects created in that frame.
        var seen = Engine.objects.ToList();
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Frame(1 / 60f);
            foreach (var spawned in Engine.objects.Except(seen).Where(o => o.tag == "Enemy"))
            {
                Assert.Contains(spawned.name, allowed);
                var screen = Camera.main.WorldToScreenPoint(spawned.transform.position);
                Assert.InRange(screen.x, 45 - 0.01f, 855 + 0.01f);
                Assert.Equal(1600, screen.y, 2);
            }
            seen = Engine.objects.ToList();
        }
        Assert.InRange((float)Spawner.EnemyCounter, 3, 20);
    }

    [Fact]
    public void Job15_BackgroundScrollsByItsSpeedAndSpeedUpRaisesSpeedAndPitch()
    {
        Quiet("Main2");
        var background = GameObject.FindWithTag("BackGround");
        // The step is per frame: Quiet's first frame and ten more.
        Run(10 / 60f);
        // Eleven steps of 0.003 give −0.033; after SpeedUP, one step of 0.008 gives −0.041 and the
        // pitch becomes 1.1.
        Assert.Equal(-0.033f, background.GetComponent<Renderer>().material.mainTextureOffset.y, 4);
        background.SendMessage("SpeedUP");
        Engine.Frame(1 / 60f);
        Assert.Equal(-0.041f, background.GetComponent<Renderer>().material.mainTextureOffset.y, 4);
        Assert.Equal(1.1f, background.GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void Job16_ExplosionGoesAfterItsLifeTimeRocksSpinAndScaleAndWallsSitBeyondTheEdges()
    {
        // The explosion must outlive 0.45 s but not 0.55 s. The rock must end up scaled 2–3 in x
        // and z, 1 in y, and turned. The walls sit 220 pixels past each edge of the 900-wide
        // screen.
        var player = Quiet("Main2");
        var explosion = At(Find("Player").GetComponent<PlayerController>().explodePrefab, player);
        var rock = At(enemies[0], player, dz: 100);
        Run(0.45f);
        Assert.True(Alive(explosion));
        Assert.InRange(rock.transform.localScale.x, 2, 3);
        Assert.InRange(rock.transform.localScale.z, 2, 3);
        Assert.Equal(1, rock.transform.localScale.y);
        Assert.NotEqual(Quaternion.identity, rock.transform.rotation);
        Run(0.1f);
        Assert.False(Alive(explosion));
        Assert.Equal(-220, Camera.main.WorldToScreenPoint(Find("LeftBlock").transform.position).x, 3);
        Assert.Equal(1120, Camera.main.WorldToScreenPoint(Find("RightBlock").transform.position).x, 3);
    }
}
