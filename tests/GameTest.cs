using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The tests share the stand-in's running scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start program's scenes and drives them with the stand-in's frames, input and contacts.
/// </summary>
public abstract class GameTest
{
    protected GameObject[] enemies;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
    }

    // The items heal, power and money, as the enemies drop them.
    protected GameObject[] Items => enemies[1].GetComponent<Enemy>().ItemPrefab;

    protected GameObject EnemyShot => enemies[1].GetComponent<Enemy>().enemyBulletPrefab;

    protected static dynamic Hud => GameObject.FindWithTag("GameController").GetComponent<MonoBehaviour>();

    protected static dynamic Spawner => Find("EnemySpawn").GetComponent<MonoBehaviour>();

    protected static string ScoreText => Engine.objects.Select(o => o.GetComponent<Text>()).First(t => t != null).text;

    protected static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    protected static int Count(string name) => Engine.objects.Count(o => o.name == name);

    protected static bool Alive(GameObject gameObject) => Engine.objects.Contains(gameObject);

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame(1 / 60f);
        }
    }

    protected static GameObject At(GameObject prefab, GameObject target, float dz = 0)
    {
        var position = target.transform.position;
        return (GameObject)Object.Instantiate(prefab, new Vector3(position.x, 0, position.z + dz), Quaternion.identity);
    }

    // Loads the scene and runs its first frame, with the spawner stopped and, unless firing, the player's
    // gun held, so that only what a test places acts.
    protected GameObject Quiet(string scene, bool firing = false)
    {
        Load(scene);
        Object.Destroy(Find("EnemySpawn"));
        var player = GameObject.FindWithTag("Player");
        if (!firing)
        {
            player.GetComponent<PlayerController>().bulletEnable = false;
            player.GetComponent<PlayerController>().bulletInterval = float.MaxValue;
        }
        Engine.Frame(0);
        return player;
    }

    protected void Load(string scene)
    {
        Scenes.Load(scene);
        if (Find("EnemySpawn") != null)
        {
            enemies = Spawner.enemy;
        }
    }
}
