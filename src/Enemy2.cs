/*
 * Drives one enemy that drifts sideways and fires a bullet each time its timer passes a randomly
 * chosen interval; Start sets its push, interval and drift. Trigger contacts damage the player,
 * cost one Life per Bullet hit, or remove it without score. On death it reports score to the
 * GameController object, spawns an explosion and always drops one random item from ItemPrefab, so
 * that array needs at least one entry.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy2 : MonoBehaviour
{
    public virtual void Start()
    {
        // Only z and x are overwritten, so the force's y is the current y position.
        Vector3 force = this.transform.position;
        force.z = UnityEngine.Random.Range(-this.MinVelocity, -this.MaxVelocity);
        force.x = 0;
        this.bulletInterval = UnityEngine.Random.Range(this.MinBulletInterval, this.MaxBulletInterval);
        this.GetComponent<Rigidbody>().AddForce(force);
        // The drift is applied per frame in Update and lies anywhere between -MaxMoveX and
        // MaxMoveX.
        this.MoveX = UnityEngine.Random.Range(-this.MaxMoveX, this.MaxMoveX);
    }

    public virtual void Update()
    {
        // bulletTime is added at the end of Update, so this check sees last frame's total.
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
                // Matching zero exactly makes Destroyed run once, because extra hits before
                // removal push Life below zero.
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
        // Random.Range over 0 to Length excludes Length, so every index is valid and equally
        // likely.
        GameObject item = (GameObject)UnityEngine.Object.Instantiate(this.ItemPrefab[UnityEngine.Random.Range(0, this.ItemPrefab.Length)], this.transform.position, this.transform.rotation);
        Vector3 force = item.transform.position;
        force.z = -2500;
        force.x = 0;
        item.GetComponent<Rigidbody>().AddForce(force);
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
