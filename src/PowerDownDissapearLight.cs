/*
 * Sets the "DissapearLight" flag in PlayerPrefs when the player touches this pickup and clears it
 * after invokeTime seconds, hiding the sprite in between. RealizeEffect sets the same flag without
 * a trigger and also freezes time for about three real seconds.
 */
using UnityEngine;
using System.Collections;

public class PowerDownDissapearLight : MonoBehaviour {

	public float invokeTime;
	private bool available;
	private GameObject audioLight;
	

	private void Start(){
		available = true;
	}
	private void Update(){
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("Player") && available) {
			bool firstTime = PlayerPrefsX.GetBool("FirstTimePowerDownDissapearLight");
			// Runs only while the stored first-time flag is false.
			if(firstTime == false){
				PlayAudio();
				PlayerPrefsX.SetBool ("DissapearLight", true);		
				// available is false until ReturnDissapearValue, so the pickup cannot retrigger while
				// the effect is running.
				Invoke ("ReturnDissapearValue", invokeTime);
				available = false;
				GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = false;
			}
		}
	}
	/// <summary>
	/// Clears the flag and shows the sprite again, which also re-arms the pickup.
	/// </summary>
	public void ReturnDissapearValue(){
		available = true;
		PlayerPrefsX.SetBool ("DissapearLight", false);
		GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = true;
	}
	public void RealizeEffect(){
		StartCoroutine (Waiting ());
	}
	public void PlayAudio(){//Usado en dos scripts
		if(GameObject.Find("AudioPowerDownDissapearLight")){
			audioLight = GameObject.Find("AudioPowerDownDissapearLight");
		}
		if (audioLight) {
			audioLight.GetComponent<AudioSource>().Play();
		}
	}
	private IEnumerator Waiting(){
		PlayerPrefsX.SetBool ("DissapearLight", true);		
		Invoke ("ReturnDissapearValue", invokeTime);
		available = false;
		GetComponent<SpriteRenderer> ().GetComponent<Renderer> ().enabled = false;
		// A timeScale of 1e-7 makes the 3e-7 scaled-second wait last about three real seconds.
		Time.timeScale = 0.0000001f;
		yield return new WaitForSeconds (3f * Time.timeScale);
		Time.timeScale = 1f;
		Invoke ("ReturnOldSpeed", invokeTime);
		PlayAudio ();
	}
}
