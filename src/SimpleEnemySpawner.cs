/*
 * Runs an endless spawn loop that places random enemy prefabs along the top edge of the main
 * camera's view. Only the first enemy.Length minus hiddenEnemy entries can be drawn. hiddenEnemy
 * starts at 7 and falls by one at each of seven spawn counts from 50 to 600, and three of these
 * also speed up the object tagged BackGround. The wait bounds shrink with EnemyCounter from the
 * serialized MaxSpawnTime and MinSpawnTime, and each pass may add one of four rare bonus objects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SimpleEnemySpawner : MonoBehaviour
{
    public virtual void Start()
    {
        // enemy needs at least 8 entries for the starting pool to hold an index.
        this.hiddenEnemy = 7;
        this.enemyLength = this.enemy.Length - this.hiddenEnemy;
        this.EnemyCounter = (float)0;
        // SpawnTime and MinSpawnTime2 start from the serialized bounds and are recomputed after
        // every spawn.
        this.SpawnTime = (float)this.MaxSpawnTime;
        this.MinSpawnTime2 = (float)this.MinSpawnTime;
    }

    public virtual void OnEnable()
    {
        this.StartCoroutine_Auto(this.Launch());
    }

    public virtual IEnumerator Launch()
    {
        while (true)
        {
            // The lower bound is MinSpawnTime2, which shrinks from the Inspector's MinSpawnTime.
            yield return (object)new WaitForSeconds(UnityEngine.Random.Range(this.MinSpawnTime2, this.SpawnTime));
            float randPoint = UnityEngine.Random.Range(0.05f, 0.95f);
            // Integer Range excludes enemyLength, so indices run from 0 to enemyLength-1, and with
            // 10 prefabs the pool starts at 0 to 2.
            UnityEngine.Object.Instantiate(this.enemy[UnityEngine.Random.Range(0, this.enemyLength)], UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
            if (!(this.EnemyCounter >= 1000))
            {
                this.EnemyCounter = (float)(this.EnemyCounter + 1);
            }
            // Each milestone matches one exact count, so each unlock happens once; EnemyCounter
            // stops at 1000, past the last milestone at 600.
            float count = (float)this.EnemyCounter;
            if (count == (float)50)
            {
                this.hiddenEnemy--;
            }
            else
            {
                if (count == (float)100)
                {
                    GameObject.FindWithTag("BackGround").SendMessage("SpeedUP");
                    this.hiddenEnemy--;
                }
                else
                {
                    if (count == (float)200)
                    {
                        this.hiddenEnemy--;
                    }
                    else
                    {
                        if (count == (float)300)
                        {
                            GameObject.FindWithTag("BackGround").SendMessage("SpeedUP2");
                            this.hiddenEnemy--;
                        }
                        else
                        {
                            if (count == (float)400)
                            {
                                this.hiddenEnemy--;
                            }
                            else
                            {
                                if (count == (float)500)
                                {
                                    this.hiddenEnemy--;
                                }
                                else
                                {
                                    if (count == (float)600)
                                    {
                                        GameObject.FindWithTag("BackGround").SendMessage("SpeedUP3");
                                        this.hiddenEnemy--;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Within this class only the seven milestones lower hiddenEnemy, so it bottoms out at
            // zero and the pool ends as the whole array.
            this.enemyLength = this.enemy.Length - this.hiddenEnemy;
            // With MaxSpawnTime 4, the upper bound is 3.5 after 100 spawns and reaches the 1.5
            // floor at 500.
            this.SpawnTime = (float)(this.MaxSpawnTime - this.EnemyCounter / (float)200);
            // With MinSpawnTime 1, the lower bound is 0.5 after 200 spawns and hits the 0.2 floor
            // at 320.
            this.MinSpawnTime2 = (float)(this.MinSpawnTime - this.EnemyCounter / (float)400);
            if (!(this.SpawnTime > 1.5f))
            {
                this.SpawnTime = 1.5f;
            }
            if (!(this.MinSpawnTime2 > 0.2f))
            {
                this.MinSpawnTime2 = 0.2f;
            }
            // The roll runs from 0 to 349, so each of the four bonus values has a 1 in 350 chance
            // per pass.
            int bonus = UnityEngine.Random.Range(0, 350);
            if (bonus == 0)
            {
                // Bonus objects use this pass's randPoint and are spawned alongside its enemy.
                UnityEngine.Object.Instantiate(this.kingPrefab, UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
            }
            else
            {
                if (bonus == 100)
                {
                    UnityEngine.Object.Instantiate(this.hartPrefab, UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
                }
                else
                {
                    if (bonus == 200)
                    {
                        UnityEngine.Object.Instantiate(this.tresurePrefab, UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
                    }
                    else
                    {
                        if (bonus == 7)
                        {
                            UnityEngine.Object.Instantiate(this.starPrefab, UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
                        }
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }

    public GameObject[] enemy;
    public float MaxSpawnTime;
    public float SpawnTime;
    public float EnemyCounter;
    private int enemyLength;
    public int hiddenEnemy;
    public GameObject kingPrefab;
    public GameObject hartPrefab;
    public GameObject tresurePrefab;
    public GameObject starPrefab;
    public float MinSpawnTime;
    private float MinSpawnTime2;
}
