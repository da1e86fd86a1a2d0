/*
 * Plays a timed intro cutscene as a numbered step machine. Update runs the step held in
 * _generalState each frame. Each helper moves to the next step by calling ChangeState once its
 * fade, texture swap or sound is done. Fades change the alpha of either a full-screen black
 * GUITexture or a background plane's material, timed from the shared _startTime, which
 * _startTimeActive tells the next step to re-stamp. Steps with no case only wait while a delayed
 * ChangeState is pending, and the last steps show a loading label and load a scene chosen from a
 * PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class SceneIntro2 : MonoBehaviour {

	public GameObject _backgroundPlane;
	/// <summary>
	/// Indices 1 to 5 are read, so the array needs at least six entries.
	/// </summary>
	public GameObject[] _backgroundPlanes;
	public GameObject[] _enableLevel;
	public GameObject[] _disableLevel;
	/// <summary>
	/// Shown in turn by ChangeBackground at steps 3, 9 and 19, so it needs at least one texture.
	/// </summary>
	public Texture2D[] _backgrounds;
	public Texture2D[] _backgrounds2;
	int _backgroundCount = 0;
	public AudioClip[] _sounds;

	public Font _font;

	/// <summary>
	/// Steps 13, 18, 23 and 27 onward have no case and only wait for a pending Invoke.
	/// </summary>
	int _generalState = 0;

	float _startTime;
	/// <summary>
	/// When true, the next step that checks it stamps _startTime on its first frame and clears it;
	/// FadeIn, FadeOut and FadeInPlane set it back to true when they finish.
	/// </summary>
	bool _startTimeActive = true;

	GameObject _load;

	// Use this for initialization
	void Start () {
		_startTime = Time.time;
		Rect position = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		// Stretches the overlay over the whole screen and starts it fully transparent, so the
		// first fade-in works up from alpha 0.
		GetComponent<GUITexture>().pixelInset = position;
		GetComponent<GUITexture>().color = new Color(0, 0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		switch(_generalState) {
		case 0:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			// FadeOutPlane re-stamps _startTime but leaves the flag false, so steps 1 and 2 time
			// their fades from the end of the previous fade.
			FadeOutPlane(2, _backgroundPlanes[5]);
			break;
		case 1:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeOutPlane(3, _backgroundPlanes[4]);
			break;
		case 2:
			FadeIn(0, 1, 1);	
			break;
		case 3:
			ChangeBackground();
			// Step 3 runs for one frame: it shows planes 1 to 3 over the new texture, hides plane
			// 4 and makes plane 1 opaque, so steps 5 to 7 can fade planes 2, 3 and 1 away.
			_backgroundPlanes[1].SetActive(true);
			_backgroundPlanes[2].SetActive(true);
			_backgroundPlanes[3].SetActive(true);
			_backgroundPlanes[4].SetActive(false);
			ReturnColorPlane(_backgroundPlanes[1]);
			break;		
		case 4:			
			FadeOut(1, 0, 1);						
			break;
		case 5:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeInPlane(3, _backgroundPlanes[2]);			
			break;
		case 6:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeInPlane(2, _backgroundPlanes[3]);		
			break;		
		case 7:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeInPlane(2, _backgroundPlanes[1]);	
			break;	
		case 8:
			FadeIn(0, 1, 1);
			break;
		case 9:
			ChangeBackground();
			break;		
		case 10:
			FadeOut(1, 0, 1);			
			break;
		case 11:
			_backgroundPlanes[4].SetActive(true);
			_backgroundPlanes[4].transform.GetComponent<Renderer>().material.SetTexture ("_MainTex", _backgrounds2[0]);
			ReturnColorPlane2(_backgroundPlanes[4]);
			ChangeState();
			break;		
		case 12:
			// Goes to 13 at once and to 14 after two seconds, because step 13 has no case.
			ChangeStateInvoke(2);
			break;
		case 14:
			PlayAudio(0);
			// PlayAudio has already moved the step to 15, so this mute still runs in the same
			// frame.
			Camera.main.GetComponent<AudioSource>().volume = Camera.main.GetComponent<AudioSource>().volume * 0;
			break;
		case 15:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeOutPlane(2, _backgroundPlanes[4]);
			break;
		case 16:
			FadeIn(0, 1, 1);
			break;
		case 17:
			ChangeStateInvoke(2);
			break;		
		case 19:
			ChangeBackground();
			_backgroundPlanes[4].SetActive(false);
			break;	
		case 20:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeOut(1, 0, 1);
			break;
		case 21:
			PlayAudio(1);
			// Brings the music muted in case 14 back, at three quarters.
			Camera.main.GetComponent<AudioSource>().volume = 0.75f;
			break;
		case 22:
			ChangeStateInvoke(3);
			break;
		case 24:
			GetComponent<AudioSource>().volume = 0.2f;
			PlayAudio(2);
			break;		
		case 25:
			if (_startTimeActive) {
				_startTime = Time.time;
				_startTimeActive = false;
			} 
			FadeIn(0, 1, 3);
			break;
		case 26:
			InvokeLevel(2);
			break;
		}
		Debug.Log("generalState: " + _generalState);
	}

	void InvokeLevel(float time) {
		// Leaves step 26 at once so this setup runs only once while the Invoke is pending.
		ChangeState();		
		
		if (_enableLevel.Length > 0) {
			for (int i = 0; i < _enableLevel.Length; i++) {
				_enableLevel[i].SetActive(true);
			}
		}

		if (_disableLevel.Length > 0) {
			for (int i = 0; i < _disableLevel.Length; i++) {
				_disableLevel[i].SetActive(false);
			}
		}

		_load = new GameObject("Loading", typeof(Text));
		_load.GetComponent<Text>().text = "LOADING...00%";
		// Needs an object named Canvas in the scene; passing false keeps the label's local layout
		// values instead of its world position.
		_load.transform.SetParent(GameObject.Find("Canvas").transform, false);
		_load.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);
		_load.GetComponent<RectTransform>().localPosition = new Vector2(0, -50);
		_load.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		_load.GetComponent<Text>().font = _font;
		_load.GetComponent<Text>().resizeTextForBestFit = true;
		_load.GetComponent<Text>().resizeTextMaxSize = 100;
		Invoke ("ChangeLevel", time);
	}

	void ChangeLevel() {
		ChangeState();
		GetComponent<GUITexture>().color = new Color(0, 0, 0, 0);

		// If the key is unset it defaults to Game; any other stored value sends the player to
		// FullMenu once and resets the key, so the next run loads Game.
		string lastScene = PlayerPrefs.GetString("sceneIntro", "Game");
		if(lastScene == "Game"){
			StartCoroutine("loadAsync", "Game");
		}else{
			PlayerPrefs.SetString("sceneIntro", "Game");
			StartCoroutine("loadAsync", "FullMenu");
		}
	}
	
	public void PlayAudio(int _musicSelector) {
		GetComponent<AudioSource>().PlayOneShot(_sounds[_musicSelector]);		
		ChangeState();
	}

	void FadeIn(float start, float end, float duration) {
		if(GetComponent<GUITexture>().color.a < end) {
			float timeSinceStarted = Time.time - _startTime;
			// Linear over the duration: with start 0, end 1 and duration 3, after 1.5 seconds the
			// alpha is 0.5.
			float percentageComplete = Mathf.Clamp((timeSinceStarted / duration), 0f, 1f);
			GetComponent<GUITexture>().color = new Color(0, 0, 0, Mathf.Lerp(start, end, percentageComplete));
		} else {
			_startTimeActive = true;			
			_startTime = Time.time;
			ChangeState();
		}		
	}

	void FadeOut(float start, float end, float duration) {
		// Keeps fading while alpha is more than 0.01 above end, so it can stop just above 0; the
		// second test applies only when end is above start, which no call here uses.
		if(GetComponent<GUITexture>().color.a - end > 0.01 || ((GetComponent<GUITexture>().color.a == 0) && (end > start))) {	

			float timeSinceStarted = Time.time - _startTime;
			float percentageComplete = Mathf.Clamp((timeSinceStarted /duration), 0f, 1f);
			GetComponent<GUITexture>().color = new Color(0, 0, 0, Mathf.Lerp(start, end, percentageComplete));		
		}else{
			_startTime = Time.time;
			_startTimeActive = true;			
			ChangeState();
		}
	}
	
	void ReturnColorPlane(GameObject plane) {
		float _r = plane.GetComponent<Renderer>().material.color.r;
		float _g = plane.GetComponent<Renderer>().material.color.g;
		float _b = plane.GetComponent<Renderer>().material.color.b;
		plane.transform.GetComponent<Renderer>().material.color = new Color(_r, _g, _b, 1);
	}

	void ReturnColorPlane2(GameObject plane) {
		float _r = plane.GetComponent<Renderer>().material.color.r;
		float _g = plane.GetComponent<Renderer>().material.color.g;
		float _b = plane.GetComponent<Renderer>().material.color.b;
		plane.transform.GetComponent<Renderer>().material.color = new Color(_r, _g, _b, 0);
	}

	void FadeInPlane(float duration, GameObject plane) {
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp((timeSinceStarted / duration), 0f, 1f);

		if(plane.transform.GetComponent<Renderer>().material.color.a > 0) {
			float _r = plane.GetComponent<Renderer>().material.color.r;
			float _g = plane.GetComponent<Renderer>().material.color.g;
			float _b = plane.GetComponent<Renderer>().material.color.b;

			// Lerps from the current alpha, so the fade speeds up: halfway through, an alpha of
			// 0.8 drops to 0.4 in that frame. It reaches exactly 0 once the clamped percentage
			// hits 1, after at most duration seconds.
			plane.transform.GetComponent<Renderer>().material.color = new Color(_r, _g, _b, Mathf.Lerp(plane.transform.GetComponent<Renderer>().material.color.a, 0, percentageComplete));	
		} else {
			_startTime = Time.time;
			_startTimeActive = true;
			ChangeState();
		}		
	}

	void FadeOutPlane(float duration, GameObject plane) {		
		float timeSinceStarted = Time.time - _startTime;
		float percentageComplete = Mathf.Clamp((timeSinceStarted /duration), 0f, 1f);

		// Works like FadeInPlane but moves alpha toward 1 and leaves _startTimeActive unchanged.
		if(plane.transform.GetComponent<Renderer>().material.color.a < 1) {
			float _r = plane.GetComponent<Renderer>().material.color.r;
			float _g = plane.GetComponent<Renderer>().material.color.g;
			float _b = plane.GetComponent<Renderer>().material.color.b;
		
			plane.transform.GetComponent<Renderer>().material.color = new Color(_r, _g, _b, Mathf.Lerp(plane.transform.GetComponent<Renderer>().material.color.a, 1, percentageComplete));		
		} else {
			_startTime = Time.time;
			ChangeState();
		}
	}

	public void ChangeBackground() {
		// With three textures and calls at steps 3, 9 and 19, indices 0, 1 and 2 are shown; any
		// later call repeats the last texture.
		_backgroundPlane.transform.GetComponent<Renderer>().material.SetTexture ("_MainTex", _backgrounds[_backgroundCount]);
		if(_backgroundCount < (_backgrounds.Length - 1)) {
			_backgroundCount = _backgroundCount + 1;
		}
		ChangeState();
	}
	
	private void ChangeStateInvoke(float time) {
		_generalState=_generalState+1;
		// The step moves twice: once now, so this call is not repeated the next frame, and once
		// when the Invoke fires.
		Invoke ("ChangeState", time);
	}

	private void ChangeState() {
		_generalState=_generalState+1;
	}

	IEnumerator loadAsync(string levelName) {
		AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);
		while(!operation.isDone) {
			// Waits one frame per pass; a progress of 0.45 shows as LOADING...45%.
			yield return operation.isDone;
			_load.GetComponent<Text>().text = "LOADING..." + (int)(operation.progress * 100) + "%";
		}
	}
}
