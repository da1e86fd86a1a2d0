/*
 * Runs an options screen with four GUITexture buttons: controls, credits and intro side by side
 * across the middle, and back in the lower right. Start stretches this object over the camera
 * view, creates the buttons and places them at fixed fractions of the screen. A touch that begins
 * inside a button shows its pressed face and requests the GameControls, GameCredits, Animacion or
 * GameMenu scene. Any touch ending returns every button to its normal face.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ScreenOptions : TouchLogicV2 {

    public GUISkin _SkinControls;
    public GUISkin _SkinCredits;
    public GUISkin _skinIntro;
    public GUISkin _skinBack;
    /// <summary>
    /// Enabled when the intro button is chosen, at the same time as the four buttons are hidden.
    /// </summary>
    public GameObject _loadingMenu;

    public bool disableTouches = false;

    /// <summary>
    /// World-space height and width of the main camera's view, computed in Start.
    /// </summary>
    float vertExtent;
    float horzExtent;

    private GameObject controls;
    private GameObject credits;
    private GameObject intro;
    private GameObject back;

    // Use this for initialization
    void Start ()
    {
        // With orthographicSize 5 and a 1920x1080 view this is 10, and the width is 10 * 1920 /
        // 1080 = 17.78. The scale is then (1.778, 1, 1), which makes a mesh 10 units across, such
        // as Unity's built-in plane, fill the view.
        vertExtent = Camera.main.GetComponent<Camera>().orthographicSize * 2.0f;
        horzExtent = vertExtent * Camera.main.pixelWidth / Camera.main.pixelHeight;
        transform.localScale = new Vector3 (horzExtent/10, 1.0f, vertExtent/10);

        controls = new GameObject ();
        // Go by the texture and the scene it loads: this object is the controls button, and the
        // one named Continue is the credits button.
        controls.name = "New Game";
        controls.transform.localScale = Vector3.zero;
        controls.AddComponent<GUITexture> ();
        controls.GetComponent<GUITexture>().texture = _SkinControls.button.normal.background;

        credits = new GameObject ();
        credits.name = "Continue";
        credits.transform.localScale = Vector3.zero;
        credits.AddComponent<GUITexture> ();
        credits.GetComponent<GUITexture>().texture = _SkinCredits.button.normal.background;

        intro = new GameObject ();
        intro.name = "ViewIntro";
        intro.transform.localScale = Vector3.zero;
        intro.AddComponent<GUITexture> ();
        intro.GetComponent<GUITexture>().texture = _skinIntro.button.normal.background;

        back = new GameObject ();
        back.name = "Back";
        back.transform.localScale = Vector3.zero;
        back.AddComponent<GUITexture> ();
        back.GetComponent<GUITexture> ().texture = _skinBack.button.normal.background;

        // Indices 0 to 3 are controls, credits, intro and back. Every value is an int, so ratios
        // are whole-number quotients: a 512x256 texture gives 2 and a 1920x1080 screen gives 1.
        int[] textureHeights = new int[4];
        int[] textureWidths = new int[4];
        int[] textureAspects = new int[4];
        int[] fittedHeights = new int[4];
        int[] fittedWidths = new int[4];
        textureHeights [0] = controls.GetComponent<GUITexture> ().texture.height;
        textureWidths [0] = controls.GetComponent<GUITexture> ().texture.width;
        textureHeights [1] = credits.GetComponent<GUITexture> ().texture.height;
        textureWidths [1] = credits.GetComponent<GUITexture> ().texture.width;
        textureHeights [2] = intro.GetComponent<GUITexture> ().texture.height;
        textureWidths [2] = intro.GetComponent<GUITexture> ().texture.width;
        textureHeights [3] = back.GetComponent<GUITexture>().texture.height;
        textureWidths [3] = back.GetComponent<GUITexture>().texture.width;

        int currentScreenHeight = Screen.height;
        int currentScreenWidth = Screen.width;
        int currentAspectRatio = ((currentScreenWidth / currentScreenHeight));
        for (int i = 0; i < textureHeights.Length; i++) {
            textureAspects [i] = (textureWidths [i] / textureHeights [i]);
            if (textureAspects [i] <= currentAspectRatio) {
                fittedHeights [i] = currentScreenHeight;
                fittedWidths [i] = (fittedHeights [i] * textureAspects[i]);
            } else {
                fittedWidths [i] = currentScreenWidth;
                fittedHeights [i] = fittedWidths [i] / textureAspects[i];
            }
        }

        // Positions come from integer pixel arithmetic. At 1920x1080 each main button is 349 by
        // 432 at y 324, starting at x 349, 785 and 1221. That leaves a gap of 1/22 of the screen
        // width between buttons.
        controls.GetComponent<GUITexture>().pixelInset = (new Rect((4 * Screen.width) / 22, (3 * Screen.height) / 10, (2 * Screen.width) / 11, (2 * Screen.height) / 5));
        credits.GetComponent<GUITexture>().pixelInset = (new Rect((9 * Screen.width) / 22, (3 * Screen.height) / 10, (2 * Screen.width) / 11, (2 * Screen.height) / 5));
        intro.GetComponent<GUITexture>().pixelInset = (new Rect((14 * Screen.width) / 22, (3 * Screen.height) / 10, (2 * Screen.width) / 11, (2 * Screen.height) / 5));
        // Back takes 1/6 of each screen dimension and is placed at 19/24 of the width and 1/9 of
        // the height: 320 by 180 at (1520, 120) on 1920x1080.
        back.GetComponent<GUITexture>().pixelInset = (new Rect((19 * Screen.width) / 24, (10 * Screen.height) / 90, (1 * Screen.width) / 6, Screen.height / 6));
    }

    public override void Update ()
    {
        // While disableTouches is set, TouchLogicV2's Update is skipped entirely.
        if (disableTouches == false) {
            base.Update ();
        }
    }
        
    public override void OnTouchBeganAnywhere ()
    {
        
        // Each rectangle is read fresh and tested against the first touch. The checks are separate
        // ifs, so later ones still run after a load has been requested, because LoadScene takes
        // effect on the next frame.
        Rect _newRectControls = controls.GetComponent<GUITexture> ().GetScreenRect ();   

        if (_newRectControls.Contains (Input.GetTouch (0).position)) {
            controls.GetComponent<GUITexture>().texture = _SkinControls.button.active.background;
            SceneManager.LoadScene("GameControls");    
        }

        Rect _rectCredits = credits.GetComponent<GUITexture> ().GetScreenRect ();

        if (_rectCredits.Contains (Input.GetTouch (0).position)) {
            credits.GetComponent<GUITexture>().texture = _SkinCredits.button.active.background;
            SceneManager.LoadScene ("GameCredits");                               
        }

        Rect _rectIntro = intro.GetComponent<GUITexture> ().GetScreenRect ();

        if (_rectIntro.Contains (Input.GetTouch (0).position)) {
            intro.GetComponent<GUITexture>().texture = _skinIntro.button.active.background;
            // Stores the string sceneIntro under the key of the same name before Animacion is
            // requested.
            PlayerPrefs.SetString("sceneIntro", "sceneIntro");
            // The loading menu takes the place of all four buttons while Animacion loads.
            _loadingMenu.SetActive(true);
            controls.SetActive(false);
            credits.SetActive(false);
            intro.SetActive(false);
            back.SetActive(false);
            SceneManager.LoadScene("Animacion");                               
        }

        Rect _rectBack = back.GetComponent<GUITexture> ().GetScreenRect ();

        if (_rectBack.Contains (Input.GetTouch (0).position)) {
            back.GetComponent<GUITexture>().texture = _skinBack.button.active.background;
            SceneManager.LoadScene("GameMenu");                               
        }
    }

    public override void OnTouchEndedAnywhere ()
    {
        // Every button goes back to its normal face, whichever one was pressed.
        controls.GetComponent<GUITexture> ().texture = _SkinControls.button.normal.background;
        credits.GetComponent<GUITexture> ().texture = _SkinCredits.button.normal.background;
        intro.GetComponent<GUITexture> ().texture = _skinIntro.button.normal.background;
        back.GetComponent<GUITexture> ().texture = _skinBack.button.normal.background;
    }
}
