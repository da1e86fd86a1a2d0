/*
 * Raises the jump force and wall-jump vector stored in PlayerPrefs by a fraction when the player
 * touches this pickup, and restores them after time seconds. The defaults are read once in Update,
 * as soon as FindPlayer reports a player. Until ResetValue runs, the pickup's collider and
 * renderer are off. The static _jumpPowerCheck, shared by all instances, decides whether
 * ResetValue writes the defaults back.
 */
using UnityEngine;
using System.Collections;

public class PowerJump : MonoBehaviour {

	private GameObject audioLight;

	//El tiempo que dura el power
	public float time = 5f;
	//Me da la posibilidad de hacer el jump mas tierno
	[Range(0,1)]
	public float _addJumpForce = 0.5f;

	private float _oldJumpForce;
	private Vector2 _oldJumpFromWall;
	private GameObject _currentPlayer;
	//Para bloquear si el powerup esta siendo usado por alguien
	public static bool _jumpPowerCheck = false;

	void Start(){
	}
	void Update(){
		//Me guardo los valores default		
		if (!_currentPlayer && FindPlayer._currentPlayer) {
			_currentPlayer = FindPlayer._currentPlayer;
			_oldJumpForce = PlayerPrefs.GetFloat ("PlayerJump");
			_oldJumpFromWall = PlayerPrefsX.GetVector2 ("PlayerJumpWall");	
		}
	}
	void OnTriggerEnter2D(Collider2D other){

		if (other.CompareTag ("Player")) {
			bool firstTime = PlayerPrefsX.GetBool("FirstTimePowerUpJump");
			if(firstTime == false){
				if (!_jumpPowerCheck) {
					_jumpPowerCheck = true;
				} else {
					_jumpPowerCheck = false;
				}
				PlayAudio ();
				GetComponent<Collider2D> ().enabled = false;
				gameObject.GetComponent<Renderer> ().enabled = false;
				// With _addJumpForce 0.5, a stored jump of 10 becomes 15.
				PlayerPrefs.SetFloat ("PlayerJump", _oldJumpForce * (1 + _addJumpForce));
				// The wall jump is scaled the same way: (3,4) becomes (4.5,6).
				PlayerPrefsX.SetVector2 ("PlayerJumpWall", _oldJumpFromWall * (1 + _addJumpForce));
				Invoke ("ResetValue", time);
			}
		}
	}
	void ResetValue(){		
		// If another pickup has flipped the flag off, this call flips it back on instead of
		// restoring, leaving the restore to a later ResetValue.
		if (_jumpPowerCheck) {
			PlayerPrefs.SetFloat ("PlayerJump", _oldJumpForce);
			PlayerPrefsX.SetVector2 ("PlayerJumpWall", _oldJumpFromWall);
			_jumpPowerCheck = false;
		} else {
			_jumpPowerCheck = true;
		}
		
		GetComponent<Collider2D> ().enabled = true;
		gameObject.GetComponent<Renderer> ().enabled = true;
	}
	public void RealizeEffect(){
		StartCoroutine (Waiting ());
	}
	void OnBecameVisible(){
		enabled = true;
	}
	/// <summary>
	/// Disabling stops Update, so the defaults are captured only while the pickup is on screen.
	/// </summary>
	void OnBecameInvisible(){
		enabled = false;
	}
	public void PlayAudio(){//Usado en dos scripts
		if (GameObject.Find ("AudioPowerUpPlayerJump")) {
			audioLight = GameObject.Find ("AudioPowerUpPlayerJump");
			audioLight.GetComponent<AudioSource> ().Play ();
		}
	}
	private IEnumerator Waiting(){
		if (!_jumpPowerCheck) {
			_jumpPowerCheck = true;
		} else {
			_jumpPowerCheck = false;
		}
		GetComponent<Collider2D> ().enabled = false;
		gameObject.GetComponent<Renderer> ().enabled = false;
		PlayerPrefs.SetFloat ("PlayerJump", _oldJumpForce * (1 + _addJumpForce));
		PlayerPrefsX.SetVector2 ("PlayerJumpWall", _oldJumpFromWall * (1 + _addJumpForce));
		// A timeScale of 1e-7 stretches the 3e-7 scaled-second wait to about three real seconds.
		Time.timeScale = 0.0000001f;
		yield return new WaitForSeconds (3f * Time.timeScale);
		Time.timeScale = 1f;
		Invoke ("ResetValue", time);
		PlayAudio ();
	}
}
