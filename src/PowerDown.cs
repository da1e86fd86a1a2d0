/*
 * Divides a light speed value stored in PlayerPrefs by scale when the player touches this pickup,
 * then restores it after invokeTime seconds. RealizeEffect applies the same change without a
 * trigger and freezes time first. Both paths hide the sprite, block retriggers through available,
 * and schedule ReturnOldSpeed, which may in turn schedule ForceReturnOldSpeed. The static
 * _lightSpeedCheck is shared by every instance and flipped at each step, so which restore branch
 * runs depends on how many flips came before.
 */
using UnityEngine;
using System.Collections;

public class PowerDown : MonoBehaviour {

	public float scale;
	/// <summary>
	/// Chooses which first-time key is checked and which audio object plays, and is written to the
	/// "UpToDown" key.
	/// </summary>
	public bool UpToDown;
	private bool available ;
	private float changedSpeed ;
	public float invokeTime;

	private GameObject audioLight;

	private void Start(){
		available = true;
	}
	public static bool _lightSpeedCheck = false;
	private void Update(){
	}
	void OnTriggerEnter2D(Collider2D other){
		if (available && other.CompareTag ("Player")) {
			bool firstTime = false;
			if(UpToDown){
				firstTime = PlayerPrefsX.GetBool("FirstTimePowerUpLightSpeed");
			}
			else{
				firstTime = PlayerPrefsX.GetBool("FirstTimePowerUpLightSpeedUp");
			}
			// The effect runs only while the stored first-time flag is false.
			if(firstTime == false){	
				_lightSpeedCheck = !_lightSpeedCheck;
				PlayAudio();
				PlayerPrefsX.SetBool ("lightSpeedActivePowerDown", true);
				float speed = PlayerPrefs.GetFloat ("lightSpeed");
				// scale must be nonzero; with lightSpeed 8 and scale 4 the stored value is 2.
				changedSpeed = speed / scale;
				PlayerPrefs.SetFloat ("lightSpeedChaged", changedSpeed);
				PlayerPrefsX.SetBool ("UpToDown", UpToDown);
				available = false;
				// available stays false until ReturnOldSpeed runs, so the pickup fires at most once
				// per invokeTime.
				Invoke ("ReturnOldSpeed", invokeTime);
				GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = false;
			}
		}
	}
	void OnTriggerExit2D(Collider2D other){
	}
	void ReturnOldSpeed(){
		if (_lightSpeedCheck) {
			// changedSpeed * scale gives back the speed read at pickup time, e.g. 2 * 2 = 4.
			PlayerPrefs.SetFloat ("lightSpeedChaged", changedSpeed * scale);
			PlayerPrefsX.SetBool ("lightSpeedActivePowerDown", false);
			PlayerPrefsX.SetBool ("UpToDown", !UpToDown);
			available = true;
			GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = true;
			// After 1.5 seconds, "lightSpeed" is reset to "lightSpeedDefault" only if the flag is
			// still true then.
			Invoke ("ForceReturnOldSpeed", 1.5f);
		} else {
			available = true;
			GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = true;
			_lightSpeedCheck = !_lightSpeedCheck;
		}
	}
	void ForceReturnOldSpeed(){
		if (_lightSpeedCheck) {
			float speed = PlayerPrefs.GetFloat ("lightSpeedDefault");
			PlayerPrefs.SetFloat ("lightSpeed", speed);	
			_lightSpeedCheck = !_lightSpeedCheck;
		} else {
			_lightSpeedCheck = !_lightSpeedCheck;
		}
	}
	public void RealizeEffect(){
		StartCoroutine (Waiting ());
	}
	public void PlayAudio(){//Usado en dos scripts
		if (UpToDown) {
			if(GameObject.Find("AudioPowerUpLightSpeed")){
				audioLight = GameObject.Find("AudioPowerUpLightSpeed");
			}
		}
		else{
			if(GameObject.Find("AudioPowerDownLightSpeed")){
				audioLight = GameObject.Find("AudioPowerDownLightSpeed");
			}
		}
		// audioLight keeps the last object found, so if Find fails the earlier audio source plays.
		if (audioLight) {
			audioLight.GetComponent<AudioSource>().Play();
		}
	}
	private IEnumerator Waiting(){
		_lightSpeedCheck = !_lightSpeedCheck;
		PlayerPrefsX.SetBool ("lightSpeedActivePowerDown", true);
		float speed = PlayerPrefs.GetFloat ("lightSpeed");
		changedSpeed = speed / scale;
		PlayerPrefs.SetFloat ("lightSpeedChaged", changedSpeed);
		PlayerPrefsX.SetBool ("UpToDown", UpToDown);
		available = false;
		GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = false;
		// Scaled time now advances 1e-7 per real second, so the 3e-7 scaled-second wait below
		// lasts about three real seconds.
		Time.timeScale = 0.0000001f;
		yield return new WaitForSeconds (3f * Time.timeScale);
		Time.timeScale = 1f;
		// Invoke counts scaled time, so invokeTime starts only after timeScale is back to 1.
		Invoke ("ReturnOldSpeed", invokeTime);
		PlayAudio ();
	}

}
