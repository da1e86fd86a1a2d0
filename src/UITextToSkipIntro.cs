/*
 * A flashing prompt that skips the intro on touch. When _useActivator is set, the text is hidden
 * and input is ignored for three seconds. The first accepted touch toggles the listed objects and
 * shows a loading label. It then loads Game or FullMenu depending on the saved sceneIntro key,
 * which UIViewIntro sets when the intro is opened from a menu button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

//Texto que cambia de color linealmente
public class UITextToSkipIntro : MonoBehaviour
{
    public bool _flashing = false, _anyKeyDesktop = false;
    public string _messageDesktop = string.Empty, _messageMobile = string.Empty;
    public GameObject[] _enableLevel;
    public GameObject[] _disableLevel;
    public bool _useActivator = false;
    private float alpha;
    private float alphaOrigin;
    private bool isHidding = true;
    private Text _text;
    private GameObject _load;
    /// <summary>
    /// This flag gates both flashing and touches. It is cleared on the first touch, so later
    /// touches are ignored and the fade stops.
    /// </summary>
    private bool _activeInputs = true;
    void Start()
    {
        _text = GetComponent<Text>();
        alphaOrigin = _text.color.a;

        if (_useActivator)
        {
            _activeInputs = false;
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0);
            // ActiveInputs is called by name after three seconds, re-enabling flashing and
            // touches.
            Invoke("ActiveInputs", 3);
        }
        _text.text = _messageMobile;
    }
    public void Update()
    {
        if (_flashing && _activeInputs)
        {
            // Alpha starts at 0 and bounces between 0 and the label's original alpha, moving 0.01
            // per frame.
            if (isHidding)
                alpha -= 0.01f;
            else
                alpha += 0.01f;

            if (alpha >= alphaOrigin)
            {
                isHidding = true;
            }
            if (alpha <= 0)
            {
                isHidding = false;
            }
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, alpha);
        }     
    }
    public void OnTouch()
    {
        if (_activeInputs)
        {
            _activeInputs = false;
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0);
			if (_enableLevel.Length > 0) {
				for (int i = 0; i < _enableLevel.Length; i++) {
					_enableLevel [i].SetActive (true);
				}
			}
			if (_disableLevel.Length > 0) {
				for (int i = 0; i < _disableLevel.Length; i++) {
					_disableLevel [i].SetActive (false);
				}
			}
            // The key defaults to Game when it was never saved.
            string sceneIntro = PlayerPrefs.GetString("sceneIntro", "Game");


            _load = new GameObject("Loading", typeof(Text));
            _load.GetComponent<Text>().text = "LOADING...00%";
            // The loading label sits beside this text under the same parent and reuses its font.
            _load.transform.SetParent(this.gameObject.transform.parent, false);
            _load.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);
            _load.GetComponent<RectTransform>().localPosition = new Vector2(0, -50);
            _load.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            _load.GetComponent<Text>().font = GetComponent<Text>().font;
            _load.GetComponent<Text>().resizeTextForBestFit = true;
            _load.GetComponent<Text>().resizeTextMaxSize = 100;
            if(sceneIntro =="Game")
            {
                _activeInputs = false;
                StartCoroutine("loadAsync", "Game");
            }
            else
            {
                // Resets the key to Game before returning to FullMenu, so a later skip without
                // passing through UIViewIntro loads Game.
                _activeInputs = false;
                PlayerPrefs.SetString("sceneIntro","Game");
                StartCoroutine("loadAsync", "FullMenu");

            } 
        }
            
    }
    void ActiveInputs()
    {
        _activeInputs = true;
    }

    IEnumerator loadAsync(string levelName)
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);

        while (!operation.isDone)
        {
            // Each pass waits one frame and shows truncated progress, so 0.9 appears as
            // "LOADING...90%".
            yield return operation.isDone;
            _load.GetComponent<Text>().text = "LOADING..." + (int)(operation.progress * 100) + "%";
        }
    }
}
