/*
 * Draws one skinned button and loads "Main2" when pressed.
 */
using UnityEngine;

public class StartMenuButton : MonoBehaviour {

	//ボタンをタップしたらメインシーンをロード
	public GUISkin skin;
	
	public void OnGUI() {
		int sh = Screen.height, sw = Screen.width;
		GUI.skin = skin;

		// Width sw/2 starting at sw/4 centres the button horizontally.
		if (GUI.Button (new Rect (sw / 4, sh * 0.35f, sw / 2, sh / 6), "" , "button"))
			Application.LoadLevel ("Main2");
	}
}
