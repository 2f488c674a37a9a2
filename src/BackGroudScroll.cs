/*
 * Scrolls the renderer's material texture downward each frame by speed. The three SpeedUP methods
 * raise both that step and the attached AudioSource's pitch, and EnemySpawn and SimpleEnemySpawner
 * send them by name to the object tagged BackGround.
 */
using System;
using UnityEngine;

[Serializable]
public class BackGroudScroll : MonoBehaviour
{
    public virtual void Update()
    {
        Vector2 offset = this.GetComponent<Renderer>().material.mainTextureOffset;
        // The step is applied once per frame and is not scaled by deltaTime.
        offset.y -= this.speed;
        this.GetComponent<Renderer>().material.mainTextureOffset = offset;
    }

    public virtual void SpeedUP()
    {
        this.speed = 0.008f;
        this.GetComponent<AudioSource>().pitch = 1.1f;
    }

    public virtual void SpeedUP2()
    {
        this.speed = 0.013f;
        this.GetComponent<AudioSource>().pitch = 1.2f;
    }

    public virtual void SpeedUP3()
    {
        this.speed = 0.018f;
        this.GetComponent<AudioSource>().pitch = 1.3f;
    }

    public virtual void Main()
    {
    }

    public BackGroudScroll()
    {
        this.speed = 3;
    }

    public float speed;
}
