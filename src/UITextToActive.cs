/*
 * A text label that shows the mobile message. When _flashing is set, it fades its alpha down and
 * up each frame. A touch hides it and switches the listed objects on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Texto que cambia de color linealmente
public class UITextToActive : MonoBehaviour {
    public bool _flashing = false, _anyKeyDesktop = false;
    public string _messageDesktop = string.Empty, _messageMobile = string.Empty;
	public GameObject[] _enableLevel;
	public GameObject[] _disableLevel;

    /// <summary>
    /// Alpha starts at 0, so the first flashing frame dips just below zero and the fade then rises
    /// toward the label's original alpha.
    /// </summary>
    private float alpha;
    private float alphaOrigin;
    private bool isHidding = true;
    private Text _text;

	void Start () {
        _text = GetComponent<Text>();
        alphaOrigin = _text.color.a;
        _text.text = _messageMobile;
    }
    public void Update()
    {
        if (_flashing)
        {
            // The fade moves 0.01 per frame, so with an original alpha of 1 each fade takes about
            // 100 frames.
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
    }
}
