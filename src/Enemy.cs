/*
 * Drives one enemy. Start gives it a random push toward negative z, a random shot interval and a
 * random sideways drift. Update then drifts it each frame and fires a bullet whenever the
 * accumulated timer passes that interval. Trigger contacts hurt the player, count down Life on
 * Bullet hits, or remove the enemy without score. Destroyed awards score through the
 * GameController object, spawns an explosion, may drop an item and removes the enemy.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
    public virtual void Start()
    {
        // The force starts as a copy of the position, so its y component is the current y
        // coordinate; only z and x are overwritten.
        Vector3 force = this.transform.position;
        force.z = UnityEngine.Random.Range(-this.MinVelocity, -this.MaxVelocity);
        force.x = 0;
        this.bulletInterval = UnityEngine.Random.Range(this.MinBulletInterval, this.MaxBulletInterval);
        this.GetComponent<Rigidbody>().AddForce(force);
        // MoveX is added to x once per frame in Update, so the drift speed depends on frame rate.
        this.MoveX = UnityEngine.Random.Range(-this.MaxMoveX, this.MaxMoveX);
    }

    public virtual void Update()
    {
        if (this.bulletTime > this.bulletInterval)
        {
            this.GetComponent<AudioSource>().PlayOneShot(this.ShotSound, (float)0.6f);
            this.bulletTime = (float)0;
            GameObject bullet = (GameObject)UnityEngine.Object.Instantiate(this.enemyBulletPrefab, this.transform.position, this.transform.rotation);
            Vector3 force = bullet.transform.position;
            force.z = -this.BulletVelocity;
            force.x = 0;
            bullet.GetComponent<Rigidbody>().AddForce(force);
        }
        float newX = (float)(this.transform.position.x + this.MoveX);
        Vector3 position = (Vector3)this.transform.position;
        position.x = newX;
        this.transform.position = (Vector3)position;
        // The timer grows after the check, so a shot fires on the first frame after bulletTime
        // already exceeds the interval.
        this.bulletTime = (float)(this.bulletTime + UnityEngine.Time.deltaTime);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.SendMessage("ApplyDamage");
        }
        else
        {
            if (other.gameObject.tag == "Bullet")
            {
                this.Life = (float)(this.Life - 1);
                // This is an exact-zero test. With Life 3 the third hit calls Destroyed, and a
                // further hit in the same frame, before removal, drives Life to -1 without scoring
                // twice.
                if (this.Life == 0)
                {
                    this.Destroyed();
                }
                return;
            }
            UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
        }
    }

    public virtual void Destroyed()
    {
        GameObject.FindWithTag("GameController").SendMessage("GetScore", (object)this.score);
        UnityEngine.Object.Instantiate((UnityEngine.Object)this.explodePrefab, (Vector3)this.transform.position, (Quaternion)Quaternion.AngleAxis((float)90, (Vector3)Vector3.right));
        // Integer Range excludes 7, so the roll is 0 to 6 and an item drops with a 1 in 7 chance.
        int dropRoll = UnityEngine.Random.Range(0, 7);
        if (dropRoll == 1)
        {
            GameObject item = (GameObject)UnityEngine.Object.Instantiate(this.ItemPrefab[UnityEngine.Random.Range(0, this.ItemPrefab.Length)], this.transform.position, this.transform.rotation);
            Vector3 force = item.transform.position;
            force.z = -2500;
            force.x = 0;
            item.GetComponent<Rigidbody>().AddForce(force);
        }
        UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
    }

    public virtual void Main()
    {
    }

    public GameObject enemyBulletPrefab;
    public float bulletTime;
    public float bulletInterval;
    public GameObject explodePrefab;
    public int score;
    public float Life;
    public float MinVelocity;
    public float MaxVelocity;
    public float MinBulletInterval;
    public float MaxBulletInterval;
    public float BulletVelocity;
    public float MoveX;
    public float MaxMoveX;
    public GameObject[] ItemPrefab;
    public AudioClip ShotSound;
}
