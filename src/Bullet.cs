/*
 * Destroys its own GameObject on the first trigger contact with any collider.
 */
using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
