/*
 * Lets the player pick between two mobile control layouts, stored as the boolean preference
 * ChangeMobileControl, and leave for the GameOptions scene. Awake keeps the renderer's starting
 * texture and swaps in _controlTexture when the preference is false. Start builds two GUITexture
 * buttons and sizes them from their textures and the screen. A touch that begins on the change
 * button flips the preference and shows a pressed face. The matching touch end then sets the
 * renderer texture and the button face from the new value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenMobileControl : TouchLogicV2
{
    public GUISkin _skinMobileOption1;
    public GUISkin _skinMobileOption2;
    public GUISkin _skinBack;
    public Texture _controlTexture;
    public bool disableTouches = false;

    /// <summary>
    /// Texture the material had before Awake could replace it with _controlTexture;
    /// OnTouchEndedAnywhere restores it when the preference is true.
    /// </summary>
    private Texture myTexture;
    private GameObject changeControl;
    private GameObject back;

    void Awake (){
        myTexture = gameObject.GetComponent<Renderer> ().material.mainTexture;

        // An unset preference reads as false, so a first run shows _controlTexture.
        if (!PlayerPrefsX.GetBool("ChangeMobileControl", false))
        {
            gameObject.GetComponent<Renderer> ().material.mainTexture = _controlTexture;
        }
    }

    // Use this for initialization
    void Start (){
        changeControl = new GameObject ();
        changeControl.name = "ChangeControl";
        // Zero scale leaves the button's on-screen size to the pixelInset assigned at the end of
        // Start.
        changeControl.transform.localScale = Vector3.zero;
        changeControl.AddComponent<GUITexture> ();

        // The button face follows the stored choice, option 2 for true and option 1 for false, the
        // same pairing OnTouchEndedAnywhere uses.
        if (PlayerPrefsX.GetBool("ChangeMobileControl", false))
        {
            changeControl.GetComponent<GUITexture> ().texture = _skinMobileOption2.button.normal.background;
            
        } else {
            changeControl.GetComponent<GUITexture> ().texture = _skinMobileOption1.button.normal.background;
        }

        changeControl.transform.parent = gameObject.transform.parent;

        back = new GameObject ();
        back.name = "Back";
        back.transform.localScale = Vector3.zero;
        back.AddComponent<GUITexture> ();
        back.GetComponent<GUITexture> ().texture = _skinBack.button.normal.background;
        back.transform.parent = gameObject.transform.parent;

        // Index 0 is the change-control button and index 1 the back button in all five arrays.
        int[] textureHeights = new int[2];
        int[] textureWidths = new int[2];
        float[] textureAspects = new float[2];
        float[] fittedHeights = new float[2];
        float[] fittedWidths = new float[2];
        textureHeights [0] = changeControl.GetComponent<GUITexture>().texture.height;
        textureWidths [0] = changeControl.GetComponent<GUITexture>().texture.width;
        textureHeights [1] = back.GetComponent<GUITexture>().texture.height;
        textureWidths [1] = back.GetComponent<GUITexture>().texture.width;

        int currentScreenHeight = Screen.height;
        int currentScreenWidth = Screen.width;
        // A 1920x1080 screen gives 1.78 and a 512x256 texture gives 2. Since 2 > 1.78, that
        // texture is fitted to the screen width, 1920 by 960.
        float currentAspectRatio = (((float)currentScreenWidth / currentScreenHeight));
        for (int i = 0; i < textureHeights.Length; i++) {
            textureAspects [i] = ((float)textureWidths [i] / textureHeights [i]);
            // A texture no wider in ratio than the screen is fitted to full height instead: a
            // 256x256 texture at 1920x1080 becomes 1080 by 1080.
            if (textureAspects [i] <= currentAspectRatio) {
                fittedHeights [i] = currentScreenHeight;
                fittedWidths [i] = (fittedHeights [i] * textureAspects[i]);
            } else {
                fittedWidths [i] = currentScreenWidth;
                // The cast truncates the fitted height to a whole number of pixels.
                fittedHeights [i] = (int)(fittedWidths [i] / textureAspects[i]);
            }
        }

        
        // The button is 20% of its fitted size and is raised by 10% of the screen height; for a
        // 1920x960 fit on 1920x1080 it is 384 by 192 at (384, 108), ending one button width left
        // of the centred position.
        changeControl.GetComponent<GUITexture>().pixelInset = (new Rect((currentScreenWidth - fittedWidths [0] * 0.2f) * 0.5f - fittedWidths [0] * 0.2f, currentScreenHeight * 0.1f, fittedWidths [0] * 0.2f, fittedHeights [0] * 0.2f));
        // The back button is shifted one button width right of centre instead; with the same
        // 1920x960 fit it starts at x 1152.
        back.GetComponent<GUITexture>().pixelInset = (new Rect((currentScreenWidth - fittedWidths [1] * 0.2f) * 0.5f + fittedWidths [1] * 0.2f, currentScreenHeight * 0.1f, fittedWidths [1] * 0.2f, fittedHeights [1] * 0.2f));

    }

    public override void Update() {
        {
            // While disableTouches is set, TouchLogicV2's Update is skipped entirely.
            if (disableTouches == false) {
                base.Update ();
            }
        }
    }

    public override void OnTouchBeganAnywhere ()
    {
        // Only the first touch is tested against each button rectangle.
        if (changeControl.GetComponent<GUITexture>().GetScreenRect().Contains (Input.touches [0].position))
        {
            // Only the stored value and the pressed face change here; the renderer texture is
            // updated when the touch ends.
            if (!PlayerPrefsX.GetBool("ChangeMobileControl", false))
            {
                PlayerPrefsX.SetBool("ChangeMobileControl", true);
                changeControl.GetComponent<GUITexture>().texture = _skinMobileOption1.button.active.background;
            } else {
                PlayerPrefsX.SetBool("ChangeMobileControl", false);
                changeControl.GetComponent<GUITexture>().texture = _skinMobileOption2.button.active.background;
            }
        }

        if (back.GetComponent<GUITexture> ().GetScreenRect ().Contains (Input.touches [0].position)) {
            back.GetComponent<GUITexture>().texture = _skinBack.button.active.background;
            SceneManager.LoadScene("GameOptions");
        }
    }

    public override void OnTouchEndedAnywhere ()
    {
        // Acts only when TouchLogicV2.currTouch is 0: false gives _controlTexture with the option
        // 1 face, true gives the saved myTexture with the option 2 face.
        if (TouchLogicV2.currTouch == 0)
        {
            if (!PlayerPrefsX.GetBool("ChangeMobileControl", false))
            {
                gameObject.GetComponent<Renderer>().material.mainTexture = _controlTexture;
                changeControl.GetComponent<GUITexture>().texture = _skinMobileOption1.button.normal.background;
            }
            else
            {
                gameObject.GetComponent<Renderer>().material.mainTexture = myTexture;
                changeControl.GetComponent<GUITexture>().texture = _skinMobileOption2.button.normal.background;
            }
        }
    }
}
