using UnityEngine;

public class LeftBlock : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);
		// Moves the block 220 px past the left edge, beyond the player's -80 px wrap point,
		// keeping its depth and height.
		screenPos.x = -220;
		transform.position = Camera.main.ScreenToWorldPoint (screenPos);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
