/*
 * Pauses the game from an on-screen button and keeps the mobile controls matched to the pause
 * state. While time runs, Update picks buttons or joystick from a saved preference, and jump or
 * vertical buttons from the player's bubble state. Once the time scale is zero, it hides all of
 * them and resets them through DisableMobileButton. OnTouch hides this object's image and calls
 * PauseIt, which freezes time, lowers the music and saves a pause flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIPause : MonoBehaviour {

    public GameObject _buttonHorizontal;
    public GameObject _buttonVertical;
    public GameObject _joystickHorizontal;
    public GameObject _jumpButton;

    public GameObject _controlPanel;
    public GameObject _descriptionPanel;

    private float _originalVolume;
    private UIChangeSprite _childJump;
    private UIChangeSprite[] _childHor,_childVer;
    private UIJoyBase _childJoyBase;
    private UIJoyStick _childJoyStick;
	// Use this for initialization
	void Start () {
        // The main camera's music volume is captured once here, so PauseIt scales it down from
        // this baseline.
        _originalVolume = Camera.main.GetComponent<AudioSource>().volume;
        _childHor = _buttonHorizontal.GetComponentsInChildren<UIChangeSprite>();
        _childVer = _buttonVertical.GetComponentsInChildren<UIChangeSprite>();
        _childJump = _jumpButton.GetComponent<UIChangeSprite>();
        _childJoyBase = _joystickHorizontal.GetComponentInChildren<UIJoyBase>();
        _childJoyStick = _joystickHorizontal.GetComponentInChildren<UIJoyStick>();
    }
    void Update()
    {
        // Any nonzero time scale counts as running, so the control layout is reapplied every
        // frame.
        if (Time.timeScale != 0)
        {
            if (PlayerPrefsX.GetBool("ChangeMobileControl", false))
            {
                _buttonHorizontal.SetActive(true);
                _joystickHorizontal.SetActive(false);
            }
            else
            {
                _buttonHorizontal.SetActive(false);
                _joystickHorizontal.SetActive(true);
            }

            // While the player is in bubble state, the jump button is replaced by the vertical
            // buttons.
            if (!PlayerController._bubble)
            {
                _jumpButton.gameObject.SetActive(true);
                _buttonVertical.SetActive(false);
            }
            else
            { _jumpButton.gameObject.SetActive(false); _buttonVertical.SetActive(true); }
        }
        else
        {
            DisableMobileButton();
        }
    }
	public void OnTouch()
    {
        GetComponent<Image>().enabled = false;
        PauseIt();
    }

    void PauseIt()
    {
        // Only an exact scale of 1 pauses, so a second tap while paused does nothing. Example: a
        // volume of 0.8 drops to 0.2.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            Camera.main.GetComponent<AudioSource>().volume = _originalVolume/4;
            PlayerPrefsX.SetBool("Pause", true);
        }
    }
    public void DisableMobileButton()
    {
        _buttonHorizontal.SetActive(false);
        _buttonVertical.SetActive(false);
        _joystickHorizontal.SetActive(false);
        _jumpButton.SetActive(false);
        // This expects at least two UIChangeSprite components under each of the horizontal and
        // vertical groups.
        _childHor[0].TurnNormal();
        _childHor[1].TurnNormal();
        _childVer[0].TurnNormal();
        _childVer[1].TurnNormal();
        _childJump.TurnNormal();
        _childJoyBase.StopJoyStick();
        _childJoyStick.StopJoyStick();

    }
    public void ActiveMobileControl()
    {
        _controlPanel.SetActive(true);
    }
    public void ActiveDescription()
    {
        _descriptionPanel.SetActive(true);
    }
}
