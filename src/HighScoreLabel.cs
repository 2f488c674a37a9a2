/*
 * Shows the saved "Player HighScore2" value at start, or 0 if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreLabel : MonoBehaviour {

	public int score;

	public Text scoreText;

	// Use this for initialization
	public void Start () {
		score = PlayerPrefs.GetInt ("Player HighScore2");
		scoreText.text = score.ToString ();
	}
}
