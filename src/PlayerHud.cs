/*
 * Keeps score and energy for the player. GetScore adds points until PlayerDead sets the game-over
 * state, Damaged and Heal move energy within an upper limit of 1, and OnGUI draws energy as a bar
 * in the top-right corner. PlayerDead saves the score, waits four seconds, then loads NewRecord
 * when the score beats the stored high score and GameOver otherwise.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PlayerHud : MonoBehaviour
{
    public virtual void GetScore(int _score)
    {
        if (this.state != "game over")
        {
            this.score += _score;
            this.scoreText.text = "SCORE:" + this.score;
        }
    }

    public virtual void Start()
    {
        this.scoreText.text = "SCORE:" + this.score;
    }

    public virtual IEnumerator PlayerDead()
    {
        this.state = "game over";
        PlayerPrefs.SetInt("NowScore", this.score);
        // The high score is read before the wait and before any write. PlayerPrefs.GetInt returns
        // 0 for a missing key, so the first positive score counts as a record.
        int highScore = PlayerPrefs.GetInt("Player HighScore");
        yield return new WaitForSeconds(4f);
        if (this.score > highScore)
        {
            PlayerPrefs.SetInt("Player HighScore", this.score);
            Application.LoadLevel("NewRecord");
        }
        else
        {
            Application.LoadLevel("GameOver");
        }
    }

    public virtual void OnGUI()
    {
        this.sw = Screen.width;
        this.sh = Screen.height;
        // Integer division applies here: on a 1280-wide screen the bar starts at 1280/3*2 = 852
        // and is 426 wide.
        GUI.BeginGroup(new Rect(this.sw / 3 * 2, this.sh / 100, this.sw / 3, this.sh / 20));
        GUI.DrawTexture(new Rect(0, 0, this.sw / 3, this.sh / 20), this.bgImage, ScaleMode.StretchToFill, true, 10f);
        GUI.BeginGroup(new Rect(2, 2, this.sw / 3 - 4, this.sh / 20 - 4));
        GUI.DrawTexture(new Rect(0, 0, this.sw / 3 - 4, this.sh / 20 - 4), this.midImage, ScaleMode.StretchToFill, true, 10f);
        // The inner width scales with energy: at 0.7 on that screen it is 0.7*1280/3-6, about
        // 292.7.
        GUI.BeginGroup(new Rect(1, 1, this.playerEnergy * this.sw / 3 - 6, this.sh / 20 - 6));
        GUI.DrawTexture(new Rect(0, 0, this.playerEnergy * this.sw / 3 - 6, this.sh / 20 - 6), this.fgImage, ScaleMode.StretchToFill, true, 10f);
        GUI.EndGroup();
        GUI.EndGroup();
        GUI.EndGroup();
    }

    public virtual void Damaged()
    {
        // Starting from 1, hits leave 0.7, 0.4, about 0.1, then -0.2, so the fourth hit sends
        // GameOver.
        this.playerEnergy -= 0.3f;
        if (!(this.playerEnergy > 0))
        {
            GameObject.FindWithTag("Player").SendMessage("GameOver");
        }
    }

    public virtual void Heal(float point)
    {
        this.playerEnergy += point;
        this.GetComponent<AudioSource>().PlayOneShot(this.HealSound, 0.7f);
        if (!(this.playerEnergy <= 1))
        {
            this.playerEnergy = 1;
        }
    }

    public virtual void GetMoney()
    {
        this.GetComponent<AudioSource>().PlayOneShot(this.MoneySound, 0.7f);
    }

    public virtual void Main()
    {
    }

    public PlayerHud()
    {
        this.playerEnergy = 1;
    }

    private string state;
    private int score;
    public Texture2D bgImage;
    public Texture2D midImage;
    public Texture2D fgImage;
    public float playerEnergy;
    private int sw;
    private int sh;
    public AudioClip HealSound;
    public AudioClip MoneySound;
    public Text scoreText;
}
