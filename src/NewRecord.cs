/*
 * Shows the saved "Player HighScore" value at start, or 0 when it is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRecord : MonoBehaviour {

	public int score;
	
	public Text scoreText;

	// Use this for initialization
	public void Start () {
		score = PlayerPrefs.GetInt ("Player HighScore");
		scoreText.text = score.ToString ();
	}
}
