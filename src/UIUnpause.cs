/*
 * Resumes the game on touch. It restores normal time and the main camera's music volume captured
 * in Awake, and clears the saved Pause flag. If an object named ImagePause existed at Awake, it
 * also re-enables that object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIUnpause : MonoBehaviour {

    private float _originalVolume;
    private GameObject _pauser;

	// Use this for initialization
	void Awake () {
        _originalVolume = Camera.main.GetComponent<AudioSource>().volume;
        if (GameObject.Find("ImagePause"))
        {
            _pauser = GameObject.Find("ImagePause");
        }

    }

    public void OnTouch()
    {
        Time.timeScale = 1;
        Camera.main.GetComponent<AudioSource>().volume = _originalVolume;
        PlayerPrefsX.SetBool("Pause", false);
        if (_pauser)
        {
            _pauser.GetComponent<Image>().enabled = true;
        }
    }
}
