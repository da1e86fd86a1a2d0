/*
 * Shows a pulsing skip prompt and leaves the scene on any key, but only when inputs are active and
 * the saved flag named by _prefabSkip is true. With _useActivator, inputs stay off for the first 3
 * seconds. Leaving either loads NextLevel or, with _startScene, picks between the Game and
 * GameMenu scenes from a saved string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipIntroGUI : MonoBehaviour {
	
	public GUISkin skinIntroMesagge;
	public string message;
	public string NextLevel;
	public string _prefabSkip="skipEnable";
	bool isHidding=false;
	private float alpha;
	public float width1,height1;
	public bool _useActivator,_startScene;
	private bool _activeInputs=true;
	public GameObject _LoadingPlane;
	public int ratioTextSize=15;
	// Use this for initialization
	void Start () {
		alpha=0;
		if(_useActivator){
			_activeInputs=false;
			// Invoke looks the method up by name, so renaming ActiveInputs would leave inputs off
			// for good.
			Invoke("ActiveInputs",3);
		}
	}
	void ActiveInputs(){
		_activeInputs=true;
	}
	// Update is called once per frame
	void Update () {
		// At 0.01 per frame a full fade from 0 to 1 or back takes about 100 frames.
		if (isHidding)
			alpha -= 0.01f;
		else
			alpha += 0.01f;
		if (alpha >= 1.0f)
			isHidding = true;
		if (alpha <= 0.0f)
			isHidding = false;
	}

	void OnGUI () {
		if(_activeInputs){
			bool skipAllowed=PlayerPrefsX.GetBool(_prefabSkip,false);
			if(skipAllowed){
				GUI.skin =skinIntroMesagge;
				skinIntroMesagge.label.fontSize=Mathf.Min(Screen.width, Screen.height)/ratioTextSize;
				GUI.color=new Color(255.0f,255.0f,255.0f,alpha);
				GUI.Label(new Rect(Screen.width/2-width1/2, Screen.height*3/4, width1, height1), message);
				if(Input.anyKey){
					if(_LoadingPlane)
						_LoadingPlane.SetActive(true);
					if(_startScene){
						// A missing "sceneIntro" counts as "Game". Any other value sends the
						// player to GameMenu once and resets the value, so the next skip goes to
						// Game.
						string sceneIntro=PlayerPrefs.GetString("sceneIntro","Game");
						if(sceneIntro=="Game"){
							// Inputs are switched off before each load, so later OnGUI calls
							// before the scene changes cannot trigger another load.
							_activeInputs=false;
							SceneManager.LoadScene("Game");
						}else{
							_activeInputs=false;
							PlayerPrefs.SetString("sceneIntro","Game");
							SceneManager.LoadScene("GameMenu");
						}
					}else{
						_activeInputs=false;
						SceneManager.LoadScene(NextLevel);
					}
				}
			}
		}
	}
}
