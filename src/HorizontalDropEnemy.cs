using System;
using UnityEngine;

/// <summary>
/// Enemy that never fires. Its drop chance is 1 in kakuritu.
/// </summary>
[Serializable]
public class HorizontalDropEnemy : MonoBehaviour
{
    public virtual void Start()
    {
        Vector3 position = (Vector3)this.transform.position;
        position.z = UnityEngine.Random.Range(-this.MinVelocity, -this.MaxVelocity);
        position.x = (float)0;
        this.GetComponent<Rigidbody>().AddForce((Vector3)position);
        // The sideways step is rolled once and added every frame.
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
                // Destruction needs Life to reach exactly zero, so use whole numbers.
                if (this.Life == 0)
                {
                    this.Destroyed();
                }
                return;
            }
            // Other triggers remove it with no score or drop.
            UnityEngine.Object.Destroy((UnityEngine.Object)this.gameObject);
        }
    }

    public virtual void Destroyed()
    {
        GameObject.FindWithTag("GameController").SendMessage("GetScore", (object)this.score);
        UnityEngine.Object.Instantiate((UnityEngine.Object)this.explodePrefab, (Vector3)this.transform.position, (Quaternion)Quaternion.AngleAxis((float)90, (Vector3)Vector3.right));
        // Roll 0..kakuritu-1 and drop only on 0. For example, kakuritu 4 gives a 1 in 4 chance.
        int dropRoll = UnityEngine.Random.Range(0, this.kakuritu);
        if (dropRoll == 0)
        {
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.ItemPrefab[UnityEngine.Random.Range(0, ((Array)this.ItemPrefab).Length)], (Vector3)this.transform.position, (Quaternion)this.transform.rotation);
            Vector3 vector = (Vector3)gameObject.transform.position;
            vector.z = (float)(-2500);
            vector.x = (float)0;
            gameObject.GetComponent<Rigidbody>().AddForce((Vector3)vector);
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
