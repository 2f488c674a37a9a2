/*
 * Moves the player along x at movingSpeed, reversing on a new touch or Jump, and wraps it from one
 * screen edge to the other. It fires the bullet prefab for the current power level forward on a
 * timer. Hits are ignored until deadtime passes, and an accepted hit lowers power, reports Damaged
 * and blinks the renderer. GameOver spawns an explosion, destroys the player and sends PlayerDead.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {
	public float movingSpeed = 5.0f;
	public GameObject[] bulletPrefab;
	public float bulletInterval = 2;
	public bool bulletEnable = true;
	public float bulletVelocity = 100;
	public float bulletTime;

	CharacterController controller;
	Vector3 velocity;

	public GameObject explodePrefab;
	public float deadtime = 1.5f;
	public int PowerUp;

	public AudioClip ShotSound;
	public AudioClip PowerUPSound;
	public AudioClip DamagedSound;

	Vector3 pos;
	float timer = 0;

	int sw = Screen.width;
	// Use this for initialization
	public void Start () {
		timer = 0;
		controller = (CharacterController)GetComponent (typeof(CharacterController));
	}

	// Update is called once per frame
	public void Update () {

		pos = Camera.main.WorldToScreenPoint (transform.position);

		// Past the right edge by 80 pixels, the player jumps to -80 on the left, keeping its
		// screen y and depth.
		if (pos.x > Screen.width + 80) {
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(-80, pos.y, pos.z));
		}
		if (pos.x < -80) {
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width+80, pos.y, pos.z));
		}
	
		//タッチによる入力
		foreach(Touch t in Input.touches){
			if(t.phase == TouchPhase.Began){
				// Each touch that begins this frame flips direction, so two touches in one frame
				// cancel out.
				movingSpeed *= -1;
			}
		}
		//jumpボタンでの入力
		if (Input.GetButtonDown ("Jump")) {
			movingSpeed *= -1;
		}

		timer += Time.deltaTime;

		//プレイヤーの高さを固定
		float zone = 0;
		Vector3 ppos = transform.position;
		// Height is pinned to 0 every frame, before the move.
		ppos.y = zone;
		transform.position = ppos;

		velocity = new Vector3(movingSpeed, 0, 0);
		controller.Move (velocity * Time.deltaTime);
		// A shot fires as soon as the flag is set, then waits bulletInterval seconds.
		if (bulletEnable) {
			bulletEnable = false;
			bulletTime = 0;
			// PowerUP and PowerDown keep the index between 0 and 2.
			GameObject obj = (GameObject)Instantiate(
				bulletPrefab[PowerUp],
				transform.position,
				transform.rotation);
			this.GetComponent<AudioSource> ().PlayOneShot (ShotSound, 0.6f);
			Vector3 dir = new Vector3(0, 0, 1);
			obj.GetComponent<Rigidbody>().AddForce(dir * bulletVelocity, ForceMode.VelocityChange);
		}
		bulletTime += Time.deltaTime;
		if (bulletTime >= bulletInterval) {
			bulletEnable = true;
		}

	}

	public IEnumerator ApplyDamage(){
		// The timer resets on each accepted hit, so hits within 1.5 seconds are skipped.
		if (timer >= deadtime){
			timer = 0;
			this.GetComponent<AudioSource> ().PlayOneShot (DamagedSound, 0.7f);
			PowerDown ();
			GameObject.FindWithTag ("GameController").SendMessage("Damaged");		
			// Eight toggles at 0.15 seconds blink for 1.2 seconds, and the even count leaves
			// visibility as it was.
			for(int i=0; i<8; i++){
				this.gameObject.GetComponent<Renderer> ().enabled = !this.gameObject.GetComponent<Renderer> ().enabled;
				yield return new WaitForSeconds(0.15f);
			}
		}
	}

	public void GameOver () {
		Instantiate (explodePrefab, transform.position, Quaternion.AngleAxis(90, Vector3.right));
		Destroy (gameObject);
		GameObject.FindWithTag ("GameController").SendMessage ("PlayerDead");
	}

	public void PowerUP () {
		if (PowerUp != 2) {
			this.GetComponent<AudioSource> ().PlayOneShot (PowerUPSound, 0.7f);
			// Each level divides the interval: 2, then 1.333, then 0.889 seconds; PowerDown
			// multiplies it back.
			bulletInterval /= 1.5f;
			PowerUp++;
		} else {
			// At level 2, a pickup gives 10 points instead.
			GameObject.FindWithTag ("GameController").SendMessage ("GetScore", 10);
		}
	}


	public void PowerDown () {
		if (PowerUp != 0) {
			bulletInterval *= 1.5f;
			PowerUp--;
		}
	}

}
