using UnityEngine;

public class Stone : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// The X and Z scales are chosen independently in the range 2 to 3, while Y is left
		// unchanged.
		float rS = UnityEngine.Random.Range (2.0f, 3);
		Vector3 vP = transform.localScale;
		vP.x = rS;
		transform.localScale = vP;
		rS = UnityEngine.Random.Range (2.0f, 3);
		vP = transform.localScale;
		vP.z = rS;
		transform.localScale = vP;
	}
}
