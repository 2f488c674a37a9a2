using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PlayerHud : MonoBehaviour
{
    /// <summary>
    /// Score is frozen once the game is over, so late kills don't change the saved value.
    /// </summary>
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
        // NowScore is saved at death, before the delay, for the result scene to read.
        PlayerPrefs.SetInt("NowScore", this.score);
        // The old record is read before any write, so the comparison uses the previous best.
        int highScore = (int)PlayerPrefs.GetInt("Player HighScore");
        // This wait is only a pause after death. Use StartCoroutine to run it, because calling it
        // directly would do nothing.
        yield return (object)new WaitForSeconds(4f);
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
        // The energy bar sits in the right third of the screen and is 1/20 of the height tall.
        // Integer division on sw and sh drops any remainder.
        this.sw = Screen.width;
        this.sh = Screen.height;
        GUI.BeginGroup((Rect)new Rect((float)(this.sw / 3 * 2), (float)(this.sh / 100), (float)(this.sw / 3), (float)(this.sh / 20)));
        Rect screenRect = (Rect)new Rect((float)0, (float)0, (float)(this.sw / 3), (float)(this.sh / 20));
        GUI.DrawTexture((Rect)screenRect, (Texture)this.bgImage, (ScaleMode)ScaleMode.StretchToFill, (bool)true, (float)10f);
        GUI.BeginGroup((Rect)new Rect((float)2, (float)2, (float)(this.sw / 3 - 4), (float)(this.sh / 20 - 4)));
        GUI.DrawTexture((Rect)new Rect((float)0, (float)0, (float)(this.sw / 3 - 4), (float)(this.sh / 20 - 4)), (Texture)this.midImage, (ScaleMode)ScaleMode.StretchToFill, (bool)true, (float)10f);
        // The fill width scales with playerEnergy in 0..1. For example, sw 900 at energy 0.5 gives
        // 150-6 = 144 px.
        GUI.BeginGroup((Rect)new Rect((float)1, (float)1, (float)(this.playerEnergy * this.sw / 3 - 6), (float)(this.sh / 20 - 6)));
        GUI.DrawTexture((Rect)new Rect((float)0, (float)0, (float)(this.playerEnergy * this.sw / 3 - 6), (float)(this.sh / 20 - 6)), (Texture)this.fgImage, (ScaleMode)ScaleMode.StretchToFill, (bool)true, (float)10f);
        GUI.EndGroup();
        GUI.EndGroup();
        GUI.EndGroup();
    }

    public virtual void Damaged()
    {
        // Each hit costs 0.3, so full energy survives three hits: 1, 0.7, 0.4, 0.1, then -0.2 ends
        // the game.
        this.playerEnergy = (float)(this.playerEnergy - 0.3f);
        if (!(this.playerEnergy > (float)0))
        {
            GameObject.FindWithTag("Player").SendMessage("GameOver");
        }
    }

    public virtual void Heal(float point)
    {
        this.playerEnergy = (float)(this.playerEnergy + point);
        this.GetComponent<AudioSource>().PlayOneShot(this.HealSound, 0.7f);
        // Energy is capped at 1 so the bar never overflows its frame.
        if (!(this.playerEnergy <= (float)1))
        {
            this.playerEnergy = (float)1;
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
        this.playerEnergy = (float)1;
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
