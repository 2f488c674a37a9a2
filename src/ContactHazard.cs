/*
 * On trigger contact this sends ApplyDamage to a Player-tagged object and stays alive, while
 * contact with any other collider destroys this object instead.
 */
using System;
using UnityEngine;

[Serializable]
public class ContactHazard : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.gameObject.SendMessage("ApplyDamage");
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
