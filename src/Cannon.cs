/*
 * Pushes the player out of a rotating cannon. The cannon turns 45 degrees every 3 seconds. On
 * trigger entry, unless PlayerPrefsX flag "FirstTimeCannon" is true, it derives a force from the
 * current rotation, stops the collider's body and sets pushing. Update then drifts and pushes that
 * body every frame until DeactivateEffect clears pushing. If the flag is true, entry only records
 * the collider, and RealizeEffect applies a weaker push through the Waiting coroutine.
 */
using UnityEngine;
using System.Collections;

public class Cannon : MonoBehaviour {

	GameObject audioLight;
	Collider2D _other;
	bool pushing = false;
	Vector2 force;
	public float maxVelocityX;
	float move;
	// Use this for initialization
	public float _scale = 1;
	void Start () {
		// First turn after 1 s, then every 3 s, so the cannon cycles through 8 orientations.
		InvokeRepeating ("Shoot", 1, 3);
	}
	
	// Update is called once per frame
	void Update () {
		if (_other && pushing) {
			_other.transform.Translate (move * Time.deltaTime,0,0);
			// When the push is level or upward, adds a force equal and opposite to the body's
			// gravity, so it is not pulled down during the push.
			if(Mathf.Round(force.y) >=0)
			{
			_other.GetComponent<Rigidbody2D> ().AddForce (-Physics2D.gravity * _other.GetComponent<Rigidbody2D> ().gravityScale * _other.GetComponent<Rigidbody2D> ().mass);
			}
			_other.GetComponent<Rigidbody2D> ().AddForce(force * Time.deltaTime);
			// Queues another call every frame; the first one fires about 1 s after pushing starts
			// and ends the push.
			Invoke ("DeactivateEffect", 1);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		bool unlocked = PlayerPrefsX.GetBool ("FirstTimeCannon", false);
		if (!unlocked) 
		{
		
			PlayAudio ();
			float angle = Mathf.RoundToInt (transform.eulerAngles.z);
			float angleX = Mathf.Cos (angle * Mathf.PI / 180);
			float angleY = Mathf.Sin (angle * Mathf.PI / 180);
			float fuerza = 1.5f;
			// A force per second, which Update scales by each frame's deltaTime. At 45 degrees and
			// scale 1, force ≈ (63640, 2121), or (1273, 42.4) in a 0.02 s frame.
			force = new Vector2 (angleX * 60000 * fuerza * _scale, angleY * 2000 * fuerza * _scale);
		
			this._other = other;
			float speed = PlayerPrefs.GetFloat ("PlayerSpeed");
		


			// Drifts the player opposite to their horizontal input, per second; Update scales it by
			// each frame's deltaTime.
			this.move = speed * _other.GetComponent<PlayerController> ()._moveHor * -1;
			_other.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			CancelInvoke ("DeactivateEffect");
			pushing = true;
		} 
		else 
		{
			this._other = other;
		}

	}

	void DeactivateEffect()
	{
		pushing = false;
	}

	public void RealizeEffect()
	{
		StartCoroutine (Waiting ());
	}

	void Shoot()
	{
		transform.eulerAngles = new Vector3 (0, 0, Mathf.Round(transform.eulerAngles.z + 45 ));
	}

	public void PlayAudio()
	{
		if (GameObject.Find ("AudioCannon")) {
			audioLight = GameObject.Find ("AudioCannon");
		}

		if (audioLight) {
			audioLight.GetComponent<AudioSource> ().Play ();
		}
	}

	IEnumerator Waiting()
	{
		float angle = Mathf.RoundToInt (transform.eulerAngles.z);
		float angleX = Mathf.Cos (angle * Mathf.PI / 180);
		float angleY = Mathf.Sin (angle * Mathf.PI / 180);
		
	
		 force = new Vector2 (angleX * 30000, angleY * 500 );
		float speed = PlayerPrefs.GetFloat("PlayerSpeed");
		this.move = speed * _other.GetComponent<PlayerController> ()._moveHor * -1;
		_other.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		CancelInvoke ("DeactivateEffect");
		pushing = true;
		// WaitForSeconds uses scaled time: 3 × 1e-7 scaled seconds at a timeScale of 1e-7 is about
		// 3 real seconds with the game nearly frozen.
		Time.timeScale = 0.0000001f;
		yield return new WaitForSeconds(3*Time.timeScale);
		Time.timeScale = 1;
		PlayAudio ();
	}
}
