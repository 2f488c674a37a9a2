/*
 * Drives an enemy that never shoots. Start pushes it toward negative z and picks a constant
 * sideways drift, and Update moves it by that drift each frame. Player contact sends ApplyDamage,
 * each Bullet hit costs one Life, and other contacts remove it without score. On death it reports
 * score to the GameController object, spawns an explosion and drops an item with a chance set by
 * kakuritu.
 */
using System;
using UnityEngine;

[Serializable]
public class HorizontalDropEnemy : MonoBehaviour
{
    public virtual void Start()
    {
        // The force's y stays the current y position; only z and x are replaced.
        Vector3 force = this.transform.position;
        force.z = UnityEngine.Random.Range(-this.MinVelocity, -this.MaxVelocity);
        force.x = 0;
        this.GetComponent<Rigidbody>().AddForce(force);
        this.MoveX = UnityEngine.Random.Range(-this.MaxMoveX, this.MaxMoveX);
    }

    public virtual void Update()
    {
        float newX = (float)(this.transform.position.x + this.MoveX);
        Vector3 position = (Vector3)this.transform.position;
        position.x = newX;
        this.transform.position = (Vector3)position;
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
                // The test is for exactly zero, so Destroyed runs once even if more hits land
                // before the object is gone.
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
        // The roll is 0 to kakuritu-1, so the drop chance is 1 in kakuritu: 4 gives 25 percent,
        // and 1 always drops.
        int dropRoll = UnityEngine.Random.Range(0, this.kakuritu);
        if (dropRoll == 0)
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

    public GameObject explodePrefab;
    public int score;
    public float Life;
    public float MinVelocity;
    public float MaxVelocity;
    public float MoveX;
    public float MaxMoveX;
    public GameObject[] ItemPrefab;
    public int kakuritu;
}
