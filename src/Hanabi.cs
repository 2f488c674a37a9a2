/*
 * Removes its GameObject once Timer, grown by deltaTime each frame, exceeds LifeTime seconds, so
 * with LifeTime 2 the object lasts just over two seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Hanabi : MonoBehaviour
{
    public virtual void Start()
    {
        this.Timer = 0;
    }

    public virtual void Update()
    {
        this.Timer += Time.deltaTime;
        if (this.Timer > this.LifeTime)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }

    public float LifeTime;
    private float Timer;
}
