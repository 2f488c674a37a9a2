using UnityEngine;

public class PowerUPItem : MonoBehaviour {

	/// <summary>
	/// The item is destroyed on any contact, but only the player powers up.
	/// </summary>
	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			other.gameObject.SendMessage("PowerUP");
		}
		Destroy (gameObject);
	}
}
