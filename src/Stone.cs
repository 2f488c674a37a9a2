/*
 * At start, x and z scale are each set separately to a random value between 2 and 3; y is left
 * unchanged.
 */
using UnityEngine;

public class Stone : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		float scale = UnityEngine.Random.Range (2.0f, 3);
		Vector3 localScale = transform.localScale;
		localScale.x = scale;
		transform.localScale = localScale;
		scale = UnityEngine.Random.Range (2.0f, 3);
		localScale = transform.localScale;
		localScale.z = scale;
		transform.localScale = localScale;
	}
}
