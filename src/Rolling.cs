using UnityEngine;

public class Rolling : MonoBehaviour {
	public float rollSpeed;
	private float Speed;
	
	// Use this for initialization
	public void Start () {
		// Each object gets a fixed random spin between -rollSpeed and rollSpeed degrees per frame,
		// so the speed depends on frame rate.
		Speed = Random.Range (-rollSpeed, rollSpeed);
	}
	
	// Update is called once per frame
	public void Update () {
		transform.Rotate (0, Speed, 0);
	}
}
