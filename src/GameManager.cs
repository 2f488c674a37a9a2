/*
 * Keeps the score and the player's energy, draws the score text and an energy bar, and picks the
 * result scene when the player dies. Other objects reach it through SendMessage on the
 * "GameController" tag. Damaged tells the "Player" object to run GameOver once energy reaches
 * zero, and that object then sends PlayerDead back here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	string state;
	int score;

	// プレイヤー残量
	public Texture2D bgImage, midImage, fgImage;
	/// <summary>
	/// Energy as a fraction from 0 to 1; Heal caps it at 1, and it scales the bar width.
	/// </summary>
	public float playerEnergy = 1;

	public AudioClip HealSound;
	public AudioClip MoneySound;

	public Text scoreText;

	//スコアを取得
	public void GetScore(int _score){
		// Once the state is "game over", points are ignored.
		if (state == "game over") return;
		score += _score;
		scoreText.text = "SCORE:" + score;
	}

	// Use this for initialization
	public void Start () {
		scoreText.text = "SCORE:" + score;

	}

	public IEnumerator PlayerDead(){
		state = "game over";
		PlayerPrefs.SetInt ("NowScore", score);
		int highScore = PlayerPrefs.GetInt ("Player HighScore2");
		yield return new WaitForSeconds (4.0f);
		// The high score is read before the 4-second wait, and only a strictly higher score is
		// stored.
		if (score > highScore) {
			PlayerPrefs.SetInt ("Player HighScore2", score);
			Application.LoadLevel ("NewRecord2");
		} else {
			Application.LoadLevel ("GameOver2");
		}
	}

	public void OnGUI() {
		int sw = Screen.width, sh = Screen.height;

		//power残量
		GUI.BeginGroup (new Rect (sw / 3 * 2, 10, sw / 3, sh / 20));
		GUI.DrawTexture (new Rect (0, 0, sw / 3, sh / 20), bgImage, ScaleMode.StretchToFill, true, 10.0f);
		GUI.BeginGroup (new Rect (2, 2, sw / 3 - 4, sh / 20 - 4));
		GUI.DrawTexture (new Rect (0, 0, sw / 3 - 4, sh / 20 - 4), midImage, ScaleMode.StretchToFill, true, 10.0f);
		// The inner width follows energy: with sw 900 and energy 0.5, 0.5*900/3-6 gives 144
		// pixels.
		GUI.BeginGroup (new Rect (1, 1, playerEnergy * sw / 3 - 6, sh / 20 - 6));
		GUI.DrawTexture (new Rect (0, 0, playerEnergy * sw / 3 - 6, sh / 20 - 6), fgImage, ScaleMode.StretchToFill, true, 10.0f);
		GUI.EndGroup ();
		GUI.EndGroup ();
		GUI.EndGroup ();
	}

	//プレイヤーがダメージを受ける
	public void Damaged(){
		// From full energy, the fourth hit ends the game: 1, 0.7, 0.4, 0.1, then -0.2.
		playerEnergy -= 0.3f;
		if (playerEnergy <= 0) {
			GameObject.FindWithTag ("Player").SendMessage ("GameOver");
		}
	}

	//プレイヤーが体力を回復
	public void Heal(float point){
		this.GetComponent<AudioSource> ().PlayOneShot (HealSound, 0.7f);
		playerEnergy += point;
		if (playerEnergy > 1) {
			playerEnergy = 1;
		}
	}

	public void GetMoney(){
		this.GetComponent<AudioSource> ().PlayOneShot (MoneySound, 0.7f);
	}
}
