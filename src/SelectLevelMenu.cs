using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One level entry on the slider: a tap selects it, while a drag is left to the slider for
/// scrolling.
/// </summary>
public class SelectLevelMenu : MonoBehaviour, ITouchable3D
{
    // Vector para colocar a posicion del frame
    Vector3 _checkVector;

	public float _minTime = 0.3f;

    int _currenImg;
    int _currenImgNext;

    Vector2 _startPos;
    public bool disableTouches = false;

    /// <summary>
    /// Drag threshold of 1% of the screen width, read once at Start: 10.8 pixels on a
    /// 1080-wide screen. It is applied to each axis separately.
    /// </summary>
    float _maxDistX;
    bool _pressed;

    // The menu is usable
    bool _active = true;
    private Slider2 _slider;

	// Use this for initialization
	void Start ()
    {
        _slider = Camera.main.GetComponent<Slider2>();
        _maxDistX = Screen.width/100f;
	}

    public void Activate(bool active)
    {
        // Gates only the selection in OnTouchEnded; press tracking still runs.
        _active = active;
    }
	
    public void OnTouchBegan()
    {
        // TOUCH_STARTED 
        if (Input.touches[0].fingerId == 0)
        {
            // Only finger 0 can start a press.
            _startPos = Input.touches[0].position;
            _pressed = true;
        }
    }
	
    public void OnTouchEnded()
    {
        // has there been a previous toch on the menu?
        if (_pressed)
        {
            // if menu is active
            if (_active)
            {
                // Selects only when the slider's rounded offset, with the sign dropped, equals
                // this checkpoint's local x. A release while the slider rests elsewhere selects
                // nothing.
                if (Mathf.Abs (Mathf.Round (_slider.posOX)) == _slider.chkPoints [_currenImg].transform.localPosition.x) {
                    SelectLevel (_checkVector, _currenImg, _currenImgNext);
                }
            }
            // Cleared even when inactive or off position, so each selection needs a fresh press.
            _pressed = false;
        }
    }

    public void OnTouchMoved()
    {
        // Si el dedo se mueve es porque lo quiere hacer scroll, entonces no hay select
        float _disX = (new Vector3 (Input.touches [0].position.x, 0, 0) - new Vector3 (_startPos.x, 0, 0)).magnitude;
        float _disY = (new Vector3 (0, Input.touches [0].position.y, 0) - new Vector3 (0, _startPos.y, 0)).magnitude;

        // if player has moved there finger too much, we assume he want to swipe
        if (_disX > _maxDistX ||
            _disY > _maxDistX)
        {
            // A cancelled press means the release that follows does not select.
            _pressed = false;
        }
    }

    public void OnTouchStayed()
    {
        // is neccessary, because its part of Interface
    }

    public void OnTouchEndedAnywhere()
    {
    }

    public void OnTouchMovedAnywhere()
    {
    }

    public void OnTouchStayedAnywhere()
    {
    }

    /// <summary>
    /// Must run before a tap; otherwise selection uses a zero spawn vector and index 0.
    /// </summary>
    public void Initialize(Vector3 checkVector, int currenImg, int currenImgNext)
    {
        _checkVector = checkVector;
        _currenImg = currenImg;
        _currenImgNext = currenImgNext;
    }

    void SelectLevel(Vector3 checkVector, int currenImg, int currenImgNext)
    {
        // Saved before LoadScene; PlayerPrefs values persist across the scene change.
        PlayerPrefsX.SetVector3("CheckSpawn", _checkVector);
        PlayerPrefs.SetInt("CountCheck", currenImg);
        PlayerPrefs.SetInt("StartCount", currenImgNext);

        // Starting at the first checkpoint sets every first-time flag back to true. Other choices
        // leave them as saved.
        if (currenImg == 0)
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

        Camera.main.GetComponent<Slider2>().ActivatePlane();
        Camera.main.GetComponent<Slider2>().DeactiveBackButton();
        SceneManager.LoadScene("Game");
    }
}
