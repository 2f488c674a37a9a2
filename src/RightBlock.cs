using UnityEngine;

public class RightBlock : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);
		// Mirrors LeftBlock, placing the block 220 px past the right screen edge.
		screenPos.x = Screen.width + 220;
		transform.position = Camera.main.ScreenToWorldPoint (screenPos);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
