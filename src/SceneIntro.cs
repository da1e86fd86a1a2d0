/*
 * Drives the intro cutscene by mapping each state number to calls on the CameraController on the
 * same object, reading the state from the controller every frame. The calls play and change
 * tracks, fade the camera, swap backgrounds, show, fade, move and resize sprite groups, zoom to
 * points, and finally change to the GameStart scene. Start hands the background plane, its
 * textures and the clips to the controller before the first Update. The class never changes the
 * state itself, so the sequence moves on only when GetGeneralState returns a new value.
 */
using UnityEngine;

public class SceneIntro : MonoBehaviour
{

    #region Variables
    /// <summary>
    /// Fetched in Start from this GameObject. Every call in Update goes through it.
    /// </summary>
    private CameraController _cameraController;
    public GameObject _backgroundPlane;
    public Texture2D[] _backgrounds;
    public AudioClip[] _sounds;
    /// <summary>
    /// The three scene 1 arrays are passed together to InitializeSpriteMovement in state 1.
    /// </summary>
    public GameObject[] _scene1sprites;
    public GameObject[] _scene1finalPointsSprites;
    public float[] _scene1durationSprites;
    /// <summary>
    /// Scene 2 sprites are activated and faded in states 6 and 7. _scene2durationFadeSprites is
    /// also passed for the sprite fades of states 14 and 21.
    /// </summary>
    public GameObject[] _scene2fadeSprites;
    public float _scene2durationFadeSprite;
    public float[] _scene2durationFadeSprites;
    /// <summary>
    /// Zoom target and duration for state 8.
    /// </summary>
    public GameObject _zoomPoint;
    public float _durationZoom;
    /// <summary>
    /// _scene3Sprites are shown in state 11 and hidden in state 17. The fade and movement arrays
    /// below are used in states 14 and 15.
    /// </summary>
    public GameObject[] _scene3Sprites;
    public GameObject[] _scene3fadeSprites;
    public float _scene3durationFadeSprite;
    public GameObject[] _scene3movementSprites;
    public GameObject[] _scene3finalPoint;
    /// <summary>
    /// Index 0 is also passed on its own in state 15, so the array needs at least one entry.
    /// </summary>
    public float[] _scene3durationMovement;
    /// <summary>
    /// Scene 4 sprites are activated, faded, moved and resized in states 18 to 22, and deactivated
    /// in states 24 and 29.
    /// </summary>
    public GameObject[] _scene4Sprites;
    public float _scene4durationFadeSprite;
    public GameObject[] _scene4finalPoint;
    /// <summary>
    /// Index 0 is also passed on its own in state 22, so the array needs at least one entry.
    /// </summary>
    public float[] _scene4durationMovement;
    public float _scene4resizeScale;
    public float _scene4durationResize;
    /// <summary>
    /// Zoom target and duration for state 27.
    /// </summary>
    public GameObject _scene5zoomPoint;
    public float _scene5durationZoom;

    /// <summary>
    /// Scene 6 lights are activated in state 32, in the same frame as the zoom to _scene6zoomPoint
    /// starts.
    /// </summary>
    public GameObject[] _scene6Lights;
    public GameObject _scene6zoomPoint;
    public float _scene6durationZoom;
  
     
    #endregion
    // Use this for initialization
    void Start ()
    {
        // Get componet
        _cameraController = GetComponent<CameraController>();

        // Start background
        _cameraController.InitializeBackground(_backgroundPlane, _backgrounds);

        // Start audio
        _cameraController.InitializeAudio(_sounds);

    }
	
	// Update is called once per frame
	void Update ()
    {
        // The state is read fresh each frame, so a case repeats on every frame until the
        // controller's state changes.
        int state = _cameraController.GetGeneralState();
        // Logs the state on every frame.
        Debug.Log(state);
        switch (state)
        {

            case 0:
                // Init the first track
                _cameraController.PlayAudio();
                break;

            case 1:
                // Init the first scene volar
                _cameraController.InitializeSpriteMovement(_scene1sprites, _scene1finalPointsSprites, 0.0f, _scene1durationSprites, false, false, true);
                break;

            case 2:
                // Change scene to "ciudad"
                // FADE OFF
                _cameraController.InitializeFadeCamera(true, false, 5.0f);

                break;

            // ChangeTrack is called only here. Later scene changes call PlayAudio alone.
            case 3:

                // ChangeBackground
                _cameraController.ChangeBackground();

                // Change soundtrack
                _cameraController.ChangeTrack();

                // Deactivate sprites
                _cameraController.DeactivateSprites(_scene1sprites);

                break;

            case 4:
                // Init the second track 
                _cameraController.PlayAudio();
                break;

            case 5:
                // FADE IN
                _cameraController.InitializeFadeCamera(false, true, 5.0f);
                break;

            case 6:
                // Activate sprites
                _cameraController.ActivateSprites(_scene2fadeSprites);
                // Reduce sprite's alpha
                _cameraController.ReduceAlphaSprite(_scene2fadeSprites);
                break;

            case 7:
                //Init FadeIn scene 2
                _cameraController.InitializeFadeSprites(_scene2fadeSprites, _scene2durationFadeSprite, _scene2durationFadeSprites, false, true);
                break;

            case 8:
                // Init zoom
                _cameraController.InitializeZoom(_zoomPoint, _durationZoom);
                break;

            case 9:
                // FADE OFF
                _cameraController.InitializeFadeCamera(true, false, 3.0f);
                break;

            // The camera is returned after the zoom of state 8 and the fade-off of state 9, before
            // the background changes.
            case 10:
                // Initial point camera
                _cameraController.ReturnCameraOrginalPosition();

                // ChangeBackground
                _cameraController.ChangeBackground();


                // Dectivate sprites
                _cameraController.DeactivateSprites(_scene2fadeSprites);



                break;

            case 11:
                // Activate sprites
                _cameraController.ActivateSprites(_scene3Sprites);
                break;

            case 12:
                // Change tracks
                _cameraController.PlayAudio();
                break;

            case 13:
                // FADE IN
                _cameraController.InitializeFadeCamera(false, true, 5.0f);
                break;

            case 14:
                // Init Fade Scene 3 
                _cameraController.InitializeFadeSprites(_scene3fadeSprites, _scene3durationFadeSprite, _scene2durationFadeSprites, true, false);
                break;

            case 15:
                // Scene 3 movement
                _cameraController.InitializeSpriteMovement(_scene3movementSprites, _scene3finalPoint, _scene3durationMovement[0], _scene3durationMovement, true, false, false);
                break;

            case 16:
                // FADE OFF
                _cameraController.InitializeFadeCamera(true, false, 3.0f);
                break;

            case 17:
                // ChangeBackground
                _cameraController.ChangeBackground();

                // Dectivate sprites
                _cameraController.DeactivateSprites(_scene3Sprites);


                break;

            case 18:
                // Activate sprites
                _cameraController.ActivateSprites(_scene4Sprites);

                // Reduce alpha sprites
                _cameraController.ReduceAlphaSprite(_scene4Sprites);

                break;

            case 19:
                // Change tracks
                _cameraController.PlayAudio();
                break;

            case 20:
                // FADE IN
                _cameraController.InitializeFadeCamera(false, true, 5.0f);
                break;

            case 21:
                //Init FadeIn scene 4
                _cameraController.InitializeFadeSprites(_scene4Sprites, _scene4durationFadeSprite, _scene2durationFadeSprites, false, true);
                
                break;

            case 22:
                // Move scene 4
                _cameraController.InitializeSpriteMovement(_scene4Sprites, _scene4finalPoint, _scene4durationMovement[0], _scene4durationMovement, true, false, false);
                // Resize scene 4
                _cameraController.InitializeResize(_scene4Sprites, _scene4resizeScale, _scene4durationResize);
                break;

            case 23:
                // FADE OFF
                _cameraController.InitializeFadeCamera(true, false, 3.0f);
                break;

            case 24:
                // ChangeBackground
                _cameraController.ChangeBackground();

                // Dectivate sprites
                _cameraController.DeactivateSprites(_scene4Sprites);

                
                break;

            case 25:
                // Change tracks
                _cameraController.PlayAudio();
                break;
            case 26:
                // FADE IN
                _cameraController.InitializeFadeCamera(false, true, 5.0f);
                break;

            case 27:
                // Init zoom
                _cameraController.InitializeZoom(_scene5zoomPoint, _scene5durationZoom);
                break;

            case 28:
                // FADE OFF
                _cameraController.InitializeFadeCamera(true, false, 3.0f);
                break;

            case 29:
                // Initial point camera
                _cameraController.ReturnCameraOrginalPosition();

                // ChangeBackground
                _cameraController.ChangeBackground();


                // Deactivate sprites
                _cameraController.DeactivateSprites(_scene4Sprites);

                break;
            case 30:
                // Change tracks
                _cameraController.PlayAudio();
                break;

            case 31:
                // FADE IN
                _cameraController.InitializeFadeCamera(false, true, 5.0f);
                break;

            case 32:
                // Activate lights
                _cameraController.ActivateObjects(_scene6Lights);

                // Final zoom light camera
                _cameraController.InitializeZoom(_scene6zoomPoint, _scene6durationZoom);

                break;

            case 33:
                // Circle rotation
                _cameraController.InitializeSenoidalMovement(270.0f, 1.0f, 1.0f);
                break;

            case 34:
                // FADE OFF
                _cameraController.InitializeFadeCamera(true, false, 3.0f);
                break;

            case 35:
                // Change scene to "GameStart"
                _cameraController.ChangeScene("GameStart");

                break;
            // Any state without a case, including those past 35, does nothing here.
            default:
                break;



        }
    }
}
