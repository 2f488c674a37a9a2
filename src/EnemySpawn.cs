/*
 * Runs an endless spawn loop that places a random enemy prefab at a random x along the top edge of
 * the main camera's view, then tightens the difficulty. Only the first enemy.Length minus
 * hiddenEnemy entries can be drawn. hiddenEnemy starts at 17 and drops by one at each of 17 spawn
 * counts from 10 to 700, or when HeatUP is received, so later array entries appear over time. The
 * wait range shrinks as EnemyCounter rises, three milestones speed up the object tagged
 * BackGround, and each pass can also place one rare bonus object.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemySpawn : MonoBehaviour
{
    public virtual void Start()
    {
        // Start runs before the coroutine's first resume, so the pool size below is set before any
        // spawn. enemy needs at least 18 entries for the starting pool to be non-empty.
        this.hiddenEnemy = 17;
        // With 20 prefabs the pool starts as indices 0 to 2.
        this.enemyLength = this.enemy.Length - this.hiddenEnemy;
        this.EnemyCounter = (float)0;
        this.MinSpawnTime = 1f;
        this.SpawnTime = 3f;
    }

    public virtual void OnEnable()
    {
        // Launch runs as a coroutine, so its waits span frames without blocking Update.
        this.StartCoroutine_Auto(this.Launch());
    }

    public virtual IEnumerator Launch()
    {
        while (true)
        {
            // The lower bound is the current MinSpawnTime and the upper bound the current
            // SpawnTime; both are recomputed at the end of every pass.
            yield return (object)new WaitForSeconds(UnityEngine.Random.Range(this.MinSpawnTime, this.SpawnTime));
            // A viewport x of 0.05 to 0.95 keeps spawns off the side edges; y 1 is the top of the
            // view and z 80 is the distance from the camera.
            float randPoint = UnityEngine.Random.Range(0.05f, 0.95f);
            // Integer Range excludes enemyLength, so only the unlocked indices 0 to enemyLength-1
            // are chosen.
            UnityEngine.Object.Instantiate(this.enemy[UnityEngine.Random.Range(0, this.enemyLength)], UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
            // EnemyCounter stops at 1000, which also freezes the timing formulas from then on.
            if (!(this.EnemyCounter >= 1000))
            {
                this.EnemyCounter = (float)(this.EnemyCounter + 1);
            }
            // Each milestone below matches exactly one count, so it fires once as the counter
            // passes it; the 17 milestones match the 17 entries hidden at start.
            float count = (float)this.EnemyCounter;
            // At spawn 10 the first hidden entry becomes drawable, so with 20 prefabs the pool
            // grows from 3 to 4 indices.
            if (count == (float)10)
            {
                this.hiddenEnemy--;
            }
            else
            {
                if (count == (float)20)
                {
                    this.hiddenEnemy--;
                }
                else
                {
                    if (count == (float)40)
                    {
                        this.hiddenEnemy--;
                    }
                    else
                    {
                        if (count == (float)60)
                        {
                            this.hiddenEnemy--;
                        }
                        else
                        {
                            if (count == (float)80)
                            {
                                this.hiddenEnemy--;
                            }
                            else
                            {
                                if (count == (float)110)
                                {
                                    // Spawn 110 also raises the background's scroll step and
                                    // AudioSource pitch via SpeedUP.
                                    GameObject.FindWithTag("BackGround").SendMessage("SpeedUP");
                                    this.hiddenEnemy--;
                                }
                                else
                                {
                                    if (count == (float)125)
                                    {
                                        this.hiddenEnemy--;
                                    }
                                    else
                                    {
                                        if (count == (float)150)
                                        {
                                            this.hiddenEnemy--;
                                        }
                                        else
                                        {
                                            if (count == (float)185)
                                            {
                                                this.hiddenEnemy--;
                                            }
                                            else
                                            {
                                                if (count == (float)210)
                                                {
                                                    // The second speed step comes at spawn 210.
                                                    GameObject.FindWithTag("BackGround").SendMessage("SpeedUP2");
                                                    this.hiddenEnemy--;
                                                }
                                                else
                                                {
                                                    if (count == (float)250)
                                                    {
                                                        this.hiddenEnemy--;
                                                    }
                                                    else
                                                    {
                                                        if (count == (float)280)
                                                        {
                                                            this.hiddenEnemy--;
                                                        }
                                                        else
                                                        {
                                                            if (count == (float)330)
                                                            {
                                                                this.hiddenEnemy--;
                                                            }
                                                            else
                                                            {
                                                                if (count == (float)370)
                                                                {
                                                                    this.hiddenEnemy--;
                                                                    // The third and last speed step comes at spawn 370.
                                                                    GameObject.FindWithTag("BackGround").SendMessage("SpeedUP3");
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
                                                                            this.hiddenEnemy--;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (count == (float)700)
                                                                            {
                                                                                this.hiddenEnemy--;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The unlocked count is recomputed every spawn. It also reflects decrements made by
            // HeatUP, and once every kind is unlocked it stays at the array's length.
            if (this.hiddenEnemy < 0)
            {
                // HeatUP messages together with the milestones can drive the count below zero, and
                // clamping keeps the pool no larger than the whole array.
                this.hiddenEnemy = 0;
            }
            this.enemyLength = this.enemy.Length - this.hiddenEnemy;
            // With MaxSpawnTime 5, the upper bound is 4.5 after 100 spawns and reaches the 1.3
            // floor at 740 spawns.
            this.SpawnTime = (float)(this.MaxSpawnTime - this.EnemyCounter / (float)200);
            // The lower bound falls from 1 by 0.0025 per spawn and hits the 0.3 floor at about 280
            // spawns.
            this.MinSpawnTime = (float)(1f - this.EnemyCounter / (float)400);
            if (!(this.SpawnTime > 1.3f))
            {
                this.SpawnTime = 1.3f;
            }
            if (!(this.MinSpawnTime > 0.3f))
            {
                this.MinSpawnTime = 0.3f;
            }
            // Integer Range gives 0 to 349, so each of the five bonus values has a 1 in 350 chance
            // and some bonus appears on 5 in 350 passes.
            int bonus = UnityEngine.Random.Range(0, 350);
            if (bonus == 0)
            {
                // Bonus objects reuse this pass's randPoint, so they appear at the same spot as
                // the enemy just spawned.
                UnityEngine.Object.Instantiate(this.kingPrefab, UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
            }
            else
            {
                if (bonus == 100)
                {
                    // Bonus objects are spawned in addition to this pass's enemy, not instead of
                    // it.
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
                        else
                        {
                            if (bonus == 8)
                            {
                                UnityEngine.Object.Instantiate(this.nikuPrefab, UnityEngine.Camera.main.ViewportToWorldPoint(new Vector3(randPoint, 1, 80)), new Quaternion(0, 0, 0, 0));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reached by message, this unlocks one more enemy type, if one is still hidden, from the next
    /// recompute onward.
    /// </summary>
    public virtual void HeatUP()
    {
        // The count can go negative here; Launch clamps it to zero before recomputing the pool.
        this.hiddenEnemy--;
    }

    public virtual void Main()
    {
    }

    public GameObject[] enemy;
    /// <summary>
    /// This is the upper wait bound at zero spawns; SpawnTime is derived from it after each spawn.
    /// </summary>
    public float MaxSpawnTime;
    public float SpawnTime;
    /// <summary>
    /// A float count of spawns, capped at 1000; exact equality with whole numbers this small is
    /// reliable.
    /// </summary>
    public float EnemyCounter;
    private int enemyLength;
    /// <summary>
    /// The number of trailing enemy entries not yet drawable.
    /// </summary>
    public int hiddenEnemy;
    public GameObject kingPrefab;
    public GameObject hartPrefab;
    public GameObject tresurePrefab;
    public GameObject starPrefab;
    public GameObject nikuPrefab;
    /// <summary>
    /// Recomputed after each spawn as 1 minus EnemyCounter/400, and never below 0.3.
    /// </summary>
    public float MinSpawnTime;
}
