/*
 * This item removes itself on any trigger contact, but only a Player-tagged collider first sends
 * Heal with kaihukuRyou to the GameController object.
 */
using System;
using UnityEngine;

[Serializable]
public class HealItem : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.FindWithTag("GameController").SendMessage("Heal", this.kaihukuRyou);
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }

    public float kaihukuRyou;
}
