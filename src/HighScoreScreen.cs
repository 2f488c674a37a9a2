using UnityEngine;

public class HighScoreScreen : MonoBehaviour {
	public int score;

	public GUIStyle labelStyle;
	public GUIStyle labelStyle2;

	public GUISkin skin;
	// Use this for initialization
	public void Start () {
		score = PlayerPrefs.GetInt ("Player HighScore2");
	}

	public void OnGUI(){

		// Positions are fractions of the screen size, read each time it is drawn.
		int sw = Screen.width, sh = Screen.height;
		GUI.Label(new Rect(0, sh/5, sw, sh/6),"HIGH SCORE",labelStyle);
		GUI.Label(new Rect(0, sh/3, sw, sh/6),""+ score ,labelStyle2);

		// The skin is set after the labels, so only the button uses it.
		GUI.skin = skin;

		if (GUI.Button (new Rect (sw*2/3, sh/11, sw/4, sh/8), "", "button"))
			Application.LoadLevel("Score");

	}
}
