/*
 * Starts a level from one checkpoint button on the selection slider. UISlider calls Initialize
 * with the checkpoint's spawn point and index, and calls Activate to lock or unlock the button.
 * OnTouch, when the button is unlocked, saves these values to preferences and shows a loading
 * label. It then freezes the parent slider and loads the scene named by _selectLevel
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UISelectLevel : MonoBehaviour {
	public string _selectLevel = string.Empty;
	private int _currenImg;
    private int _currenImgNext;
    private Vector3 _checkVector;
	public Font _font;

    private GameObject _load;
    private bool _active = true;
	// Use this for initialization
	void Start () 
	{
	}
    
	public void OnTouch()
	{
        if (_active)
        {
            PlayerPrefsX.SetVector3("CheckSpawn", _checkVector);
            PlayerPrefs.SetInt("CountCheck", _currenImg);
            PlayerPrefs.SetInt("StartCount", _currenImgNext);
            // Choosing the first checkpoint (index 0) sets all the FirstTime flags and
            // InitialMessage back to true.
            if (_currenImg == 0)
            {
                PlayerPrefsX.SetBool("FirstTimePortal", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpShield", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpJump", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpPlayerSpeed", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpLightSize", true);
                PlayerPrefsX.SetBool("FirstTimePowerDownLightSize", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpLightSpeed", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpLightSpeedUp", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpBubble", true);
                PlayerPrefsX.SetBool("FirstTimePowerDownDissapearLight", true);
                PlayerPrefsX.SetBool("FirstTimePowerUpGravity", true);
                PlayerPrefsX.SetBool("FirstTimePowerActivator", true);
                PlayerPrefsX.SetBool("InitialMessage", true);
            }

            _load = new GameObject("Loading", typeof(Text));
            _load.GetComponent<Text>().text = "LOADING...00%";
            // The label is parented four levels up with worldPositionStays false, so the size and
            // local position set below are relative to that object.
            _load.transform.SetParent(this.gameObject.transform.parent.parent.parent.parent, false);
            _load.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);
            _load.GetComponent<RectTransform>().localPosition = new Vector2(0, -50);
            _load.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            _load.GetComponent<Text>().font = _font;
            _load.GetComponent<Text>().resizeTextForBestFit = true;
            _load.GetComponent<Text>().resizeTextMaxSize = 100;
            GetComponent<Image>().enabled = false;
            // Stops the slider's selection updates and hides its level lights before the load
            // starts.
            gameObject.GetComponentInParent<UISlider>().DisableObject();
            StartCoroutine("loadAsync", _selectLevel);
            
        }

    }
    IEnumerator loadAsync(string levelName)
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);

        while (!operation.isDone)
        {
            // Yielding a bool waits one frame. Each pass rewrites the label with truncated
            // progress, so 0.45 shows as "LOADING...45%".
            yield return operation.isDone;
            _load.GetComponent<Text>().text = "LOADING..." + (int)(operation.progress * 100) + "%";
        }
    }
    public void Activate(bool active)
    {
        _active = active;
    }
    /// <summary>
    /// UISlider passes index i and i + 1, so the StartCount saved on touch is one past CountCheck.
    /// </summary>
    public void Initialize(Vector3 checkVector, int currenImg,int currenImgNext)
    {
        _checkVector = checkVector;
        _currenImg = currenImg;
        _currenImgNext = currenImgNext;
    }
}
