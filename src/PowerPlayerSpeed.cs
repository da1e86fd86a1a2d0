/*
 * Ramps the player speed stored in PlayerPrefs up by the fraction _addSpeed over a fifth of the
 * power's duration, then restores the saved default after time seconds. The default is read once
 * in Update, as soon as FindPlayer reports a player. The static _speedPowerCheck, shared by all
 * instances, is flipped on each pickup and decides in ResetValue whether the default is written
 * back.
 */
using UnityEngine;
using System.Collections;



public class PowerPlayerSpeed : MonoBehaviour {
	
	private GameObject audioLight;

	//El tiempo que dura el power
	public float time = 5f;
	[Range(0,2)]
	public float _addSpeed = 0.5f;

	private float _oldSpeed;
	private GameObject _currentPlayer;
	//Para bloquear si el powerup esta siendo usado por alguien
	public static bool _speedPowerCheck = false;

	void Start(){
	}
	void Update(){
		//Me guardo los valores default		
		if (!_currentPlayer && FindPlayer._currentPlayer) {
			_currentPlayer = FindPlayer._currentPlayer;
			_oldSpeed = PlayerPrefs.GetFloat ("PlayerSpeed");
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		
		if (other.CompareTag ("Player")) {
			bool firstTime = PlayerPrefsX.GetBool("FirstTimePowerUpPlayerSpeed");
			if(firstTime == false){
				if (!_speedPowerCheck) {
					_speedPowerCheck = true;
				} else {
					_speedPowerCheck = false;
				}
				PlayAudio ();
				GetComponent<Collider2D> ().enabled = false;
				gameObject.GetComponent<Renderer> ().enabled = false;
				// With time 5 the ramp lasts 1 second, and _addSpeed 0.5 takes a speed of 4 to 6.
				StartCoroutine(RampSpeed(_oldSpeed,_oldSpeed * (1 + _addSpeed),time * 0.2f));
				Invoke ("ResetValue", time);
			}
		}
	}
	void ResetValue(){		
		if (_speedPowerCheck) {
			PlayerPrefs.SetFloat ("PlayerSpeed", _oldSpeed);
			_speedPowerCheck = false;
		} else {
			_speedPowerCheck = true;
		}
		GetComponent<Collider2D> ().enabled = true;
		gameObject.GetComponent<Renderer> ().enabled = true;
	}
	public void RealizeEffect(){
		StartCoroutine (Waiting ());
	}
	public void PlayAudio(){
		if (GameObject.Find ("AudioPowerUpPlayerSpeed")) {
			audioLight = GameObject.Find ("AudioPowerUpPlayerSpeed");
			audioLight.GetComponent<AudioSource> ().Play ();
		}
	}
	IEnumerator RampSpeed(float start,float end, float duration){ 
		float startTime = Time.time;
		float elapsed;
		do {
			elapsed = Time.time - startTime;
			// Clamping keeps the lerp between start and end when a frame overshoots duration.
			float normalisedTime = Mathf.Clamp (elapsed / duration, 0, 1);
			PlayerPrefs.SetFloat ("PlayerSpeed", Mathf.Lerp (start, end, normalisedTime));
			yield return null;
			PlayerPrefs.SetFloat ("PlayerSpeed", end);
		} while (elapsed < duration);
	}
	private IEnumerator Waiting(){
		if (!_speedPowerCheck) {
			_speedPowerCheck = true;
		} else {
			_speedPowerCheck = false;
		}
		GetComponent<Collider2D> ().enabled = false;
		gameObject.GetComponent<Renderer> ().enabled = false;//Hace la animación de que la plataforma se hace invisible
		StartCoroutine(RampSpeed(_oldSpeed,_oldSpeed * (1 + _addSpeed),time * 0.2f));
		// A time scale of 1e-7 turns the 3e-7 wait into about three real seconds, and RampSpeed,
		// which reads Time.time, barely advances meanwhile.
		Time.timeScale = 0.0000001f;
		yield return new WaitForSeconds (3f * Time.timeScale);
		Time.timeScale = 1f;
		Invoke ("ResetValue", time);
		PlayAudio ();
	}
}
