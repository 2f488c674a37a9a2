/*
 * Drives an enemy that picks a random bullet prefab for each shot. Start sets its push toward
 * negative z, shot interval, sideways drift and the cached bullet count, and Update drifts it and
 * fires when the timer passes the interval. Player contact sends ApplyDamage, each Bullet hit
 * costs one Life, and other contacts remove it without score. On death it reports score to the
 * GameController object, spawns an explosion and drops an item with a 1 in 7 chance.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy3 : MonoBehaviour
{
    public virtual void Start()
    {
        Vector3 force = this.transform.position;
        force.z = UnityEngine.Random.Range(-this.MinVelocity, -this.MaxVelocity);
        force.x = 0;
        this.bulletInterval = UnityEngine.Random.Range(this.MinBulletInterval, this.MaxBulletInterval);
        this.GetComponent<Rigidbody>().AddForce(force);
        this.MoveX = UnityEngine.Random.Range(-this.MaxMoveX, this.MaxMoveX);
        // The count is cached so that Update draws from 0 to count minus one; enemyBulletPrefab
        // needs at least one entry.
        this.bulletlength = this.enemyBulletPrefab.Length;
    }

    public virtual void Update()
    {
        if (this.bulletTime > this.bulletInterval)
        {
            this.GetComponent<AudioSource>().PlayOneShot(this.ShotSound, (float)0.6f);
            this.bulletTime = (float)0;
            // Integer Range takes the cached length as its exclusive upper bound, so with 3
            // prefabs the index is 0, 1 or 2.
            GameObject bullet = (GameObject)UnityEngine.Object.Instantiate(this.enemyBulletPrefab[UnityEngine.Random.Range(0, this.bulletlength)], this.transform.position, this.transform.rotation);
            Vector3 force = bullet.transform.position;
            // Only z is set from BulletVelocity; y keeps the bullet's spawn height because the
            // vector began as its position.
            force.z = -this.BulletVelocity;
            force.x = 0;
            bullet.GetComponent<Rigidbody>().AddForce(force);
        }
        float newX = (float)(this.transform.position.x + this.MoveX);
        Vector3 position = (Vector3)this.transform.position;
        position.x = newX;
        this.transform.position = (Vector3)position;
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
                // Reaching exactly zero triggers Destroyed once, and later hits in the same frame
                // only lower Life further.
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
        // The roll takes values 0 to 6, so the item appears when it is 1, one time in seven.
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

    public GameObject[] enemyBulletPrefab;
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
    private int bulletlength;
    public AudioClip ShotSound;
}
