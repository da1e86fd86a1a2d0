/*
 * Opens the intro scene from a menu button. OnTouch stores "sceneIntro" under the sceneIntro key,
 * which UITextToSkipIntro reads to send a skip back to FullMenu. It then hides this button's
 * image, shows a loading label two levels up and loads _selectLevel asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIViewIntro : MonoBehaviour
{
    public string _selectLevel = string.Empty;
    public Font _font;
    private GameObject _load;

    // Use this for initialization
    void Start()
    {
    }

    public void OnTouch()
    {

        PlayerPrefs.SetString("sceneIntro", "sceneIntro");

        _load = new GameObject("Loading", typeof(Text));
        _load.GetComponent<Text>().text = "LOADING...00%";
        _load.transform.SetParent(this.gameObject.transform.parent.parent, false);
        _load.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);
        _load.GetComponent<RectTransform>().localPosition = new Vector2(0, -50);
        _load.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        _load.GetComponent<Text>().font = _font;
        _load.GetComponent<Text>().resizeTextForBestFit = true;
        _load.GetComponent<Text>().resizeTextMaxSize = 100;
        GetComponent<Image>().enabled = false;
        StartCoroutine("loadAsync", _selectLevel);

    }
    IEnumerator loadAsync(string levelName)
    {

        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);

        while (!operation.isDone)
        {
            // Each pass waits a frame and updates the percentage, so progress 0.5 shows
            // "LOADING...50%".
            yield return operation.isDone;
            _load.GetComponent<Text>().text = "LOADING..." + (int)(operation.progress * 100) + "%";
        }
    }
}
