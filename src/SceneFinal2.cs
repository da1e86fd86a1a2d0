/*
 * Plays a scripted closing sequence as a state machine driven by frames. Update switches on
 * _generalState, and each case runs one step: fading a full-screen black GUITexture, fading a
 * background plane's material alpha, swapping the background texture, moving or zooming the main
 * camera, playing a clip or toggling objects. A step advances the state itself, either through
 * ChangeState when it finishes or through ChangeStateInvoke. ChangeStateInvoke bumps the state to
 * a number with no case and bumps it again after a delay, so Update idles during the wait. Timed
 * steps share _startTime and _startTimeActive. The last steps load the FullMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneFinal2 : MonoBehaviour
{


    public GameObject _backgroundPlane;
    public GameObject _directLight;
    /// <summary>
    /// Needs at least four entries. Indices 2 and 3 take the material-alpha fades and plane 2 also
    /// gets a texture. Indices 0 and 1 are only hidden, in state 49.
    /// </summary>
    public GameObject [] _backgroundPlanes;
    /// <summary>
    /// Textures shown on _backgroundPlane in order, one per ChangeBackground call. There are four
    /// such calls, in states 5, 15, 22 and 28.
    /// </summary>
    public Texture2D[] _backgrounds;
    /// <summary>
    /// Only entry 0 is read, as the texture put on plane 2 in state 6.
    /// </summary>
    public Texture2D[] _backgrounds2;
    /// <summary>
    /// Index of the next texture in _backgrounds. It stops at the last index instead of wrapping.
    /// </summary>
    private int _backgroundCount=0;
    /// <summary>
    /// Needs at least four clips, because states 10, 17, 20 and 59 play indices 0 to 3.
    /// </summary>
    public AudioClip[] _sounds;
    /// <summary>
    /// Current step of the sequence. A value with no case, such as 3 while a ChangeStateInvoke
    /// delay runs, makes Update do nothing that frame.
    /// </summary>
    private int _generalState=0;
    /// <summary>
    /// Time.time at the start of the current timed step. Every fade, pan and zoom measures its
    /// elapsed time from it.
    /// </summary>
    private float _startTime=0;
    public GameObject _LoadingPlane;
    public GameObject _ekgAnimation;
    public GameObject _Credits;
    public GameObject _LogoComa;
    public GameObject _BitFinal;
    /// <summary>
    /// Start replaces this with the camera's starting position, so an Inspector value is not kept.
    /// It is the end of the pan in state 24, the start of the pan in state 26 and where the camera
    /// returns in state 28.
    /// </summary>
    public Vector3 _finalPointCamera;
    /// <summary>
    /// End position of the combined move and zoom in state 26.
    /// </summary>
    public Vector3 _finalPointCamera2;
    /// <summary>
    /// MoveCamera interpolates from this fixed point, not from the camera's current position, which
    /// is why state 22 puts the camera here first.
    /// </summary>
    public Vector3 _initialPointCamera;
    public float _initialSize;
    /// <summary>
    /// Orthographic size that MoveZoomCamera interpolates toward and snaps to when it finishes.
    /// </summary>
    public float _finalSize;
    /// <summary>
    /// Intermediate orthographic size. ZoomCamera grows the size up to it, and MoveZoomCamera
    /// starts its size interpolation from it.
    /// </summary>
    private float _partialSize=3.0f;
    /// <summary>
    /// True when the next timed step must record a new _startTime on its first frame. The fade,
    /// move and zoom methods set it back to true when they finish.
    /// </summary>
    private bool _startTimeActive=true;
    // Use this for initialization
    void Start()
    {
        _startTime = Time.time;
        // The overlay starts as fully transparent black over the whole screen. FadeIn raises its
        // alpha to darken the view, and FadeOut lowers it to reveal the scene.
        Rect fullScreenRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
        GetComponent<GUITexture>().pixelInset = fullScreenRect;
        GetComponent<GUITexture>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        _finalPointCamera = Camera.main.transform.position;

    }

    // Update is called once per frame
    void Update()
    {

        // Each timed case records _startTime only on its first frame. This matters after a
        // ChangeStateInvoke wait, because the previous step set _startTime when it ended. Without
        // the reset, after a 2 second wait a 2 second fade would compute 2/2 = 1 on its first
        // frame and jump straight to its end value.
        switch (_generalState)
        {
            case 0:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                // State 0 makes plane 3 opaque over about 2 seconds. State 1 then makes plane 2
                // transparent over about 3 seconds.
                FadeOutPlane(2.0f, _backgroundPlanes[3]);
                break;
            case 1:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                
                FadeInPlane(3.0f, _backgroundPlanes[2]);
                break;
            case 2:
                // Moves to 3, which has no case, and then to 4 two seconds later.
                ChangeStateInvoke(2.0f);
                break;
            case 4:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeIn(0.0f, 1.0f, 2.0f);
                break;
            case 5:
                ChangeBackground();
                break;
            case 6:
                // Plane that stay the player looking for the sister
                _backgroundPlanes[2].SetActive(true);
                _backgroundPlanes[2].transform.GetComponent<Renderer>().material.SetTexture("_MainTex", _backgrounds2[0]);
                // Plane 2 is shown with the _backgrounds2 texture, but its alpha is set to 0. It
                // stays invisible until state 11 fades it to opaque.
                ReturnColorPlane2(_backgroundPlanes[2]);

                ChangeState();
                break;
            case 7:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 1.0f);
                break;
            case 8:
                ChangeStateInvoke(2.0f);
                break;
            case 10:
                // PlayAudio advances the state to 11 within this frame, so the clip and the volume
                // change below happen once.
                PlayAudio(0);
                // Multiplying by 0 sets the main camera's AudioSource volume to 0. State 17 later
                // sets it to 0.75.
                Camera.main.GetComponent<AudioSource>().volume = Camera.main.GetComponent<AudioSource>().volume * 0;
                break;
            case 11:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }

                FadeOutPlane(2.0f, _backgroundPlanes[2]);
                break;
            case 12:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                // This fade to black takes 1 second, unlike the 2 seconds used by most others.
                FadeIn(0.0f, 1.0f, 1.0f);
                break;
            case 13:
                ChangeStateInvoke(2.0f);
                break;
            case 15:
                ChangeBackground();
                // ChangeBackground has already advanced the state to 16, but plane 2 is still
                // hidden in this same frame.
                _backgroundPlanes[2].SetActive(false);
                break;
            case 16:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 1.0f);
                break;
            case 17:
                PlayAudio(1);
                Camera.main.GetComponent<AudioSource>().volume = 0.75f;
                break;
            case 18:
                ChangeStateInvoke(2.0f);
                break;
            case 20:
                // The volume is set before PlayAudio, so clip 2 is played at 0.2. States 52 and 58
                // set it back to 1 for clip 3.
                GetComponent<AudioSource>().volume =0.20f;
                PlayAudio(2);
                break;
            case 21:
                
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeIn(0.0f, 1.0f, 3.0f);
                break;
            case 22:
                ChangeBackground();
                // Initial position camera is mandatory for the next point
                Camera.main.transform.position =_initialPointCamera;
                // ZoomCamera only runs while the size is below _partialSize (3), so starting at 1
                // gives it room to grow.
                Camera.main.orthographicSize = 1.0f ;
                break;
            case 23:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 2.0f);
                break;
            case 24:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                // States 24, 25 and 26 chain together. First the camera pans from
                // _initialPointCamera to _finalPointCamera. Then the size grows to _partialSize.
                // Then the camera moves to _finalPointCamera2 while the size shrinks to
                // _finalSize. Each step interpolates from fixed start values, so it relies on the
                // previous step having ended exactly there.
                MoveCamera(5.0f);
                break;
            case 25:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                ZoomCamera(5.0f);
                break;
            case 26:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                MoveZoomCamera(5.0f);
                break;
            case 27:
                
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeIn(0.0f, 1.0f, 2.0f);
                break;
            case 28:
                ChangeBackground();
                // Initial position camera is mandatory for the next point

                Camera.main.transform.position = _finalPointCamera;
                // Size 5 is set while the screen is black, replacing the zoomed size before state
                // 29 reveals the scene.
                Camera.main.orthographicSize = 5.0f;
                break;
            case 29:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 2.0f);
                break;
            case 30:
                ChangeStateInvoke(2.0f);
                break;
            case 32:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeIn(0.0f, 1.0f, 2.0f);
                break;
            case 33:
                // Ekg_animation base
                _ekgAnimation.SetActive(true);
                ChangeState();
                break;
            case 34:
                ChangeStateInvoke(2.0f);
                break;
            case 36:
                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 2.0f);
                break;
            case 37:
                ChangeStateInvoke(2.0f);
                break;
            case 39:
                // Runs for one frame, since ChangeFinalScene always advances the state.
                ChangeFinalScene();
                break;
            case 40:
                ChangeStateInvoke(2.0f);
                break;
            case 42:


                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeIn(0.0f, 1.0f, 2.0f);
                break;
            case 43:
                // Hidden while the screen is black after state 42, before the credits are shown in
                // state 44.
                _ekgAnimation.SetActive(false);
                _backgroundPlane.SetActive(false);
                ChangeState();
                break;
            case 44:
                
                _Credits.SetActive(true);
                ChangeState();
                break;
            case 45:


                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 2.0f);
                break;
            case 46:
                // Waits 5 seconds with the credits visible before state 48 fades to black.
                ChangeStateInvoke(5.0f);
                break;
            case 48:


                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeIn(0.0f, 1.0f, 2.0f);
                break;
            case 49:
                _Credits.SetActive(true);
                // Runs while the screen is black after state 48. The credits stay on until state
                // 52 swaps them for the logo.
                _backgroundPlanes[0].SetActive(false);
                _backgroundPlanes[1].SetActive(false);
                ChangeState();
                break;
            case 50:
                ChangeStateInvoke(3.0f);
                break;
            case 52:
                _LogoComa.SetActive(true);
                _directLight.SetActive(false);
                _Credits.SetActive(false);
                // This sets this object's AudioSource, which later plays clip 3 in state 59.
                GetComponent<AudioSource>().volume = 1.0f;
                ChangeState();
                break;
            case 53:
                ChangeStateInvoke(2.0f);
                break;
            case 55:


                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                }
                FadeOut(1.0f, 0.0f, 2.0f);
                break;
            case 56:
                ChangeStateInvoke(4.0f);
                break;
            case 58:


                if (_startTimeActive)
                {
                    _startTime = Time.time;
                    _startTimeActive = false;
                    // Set only on the first frame of the step, together with _startTime.
                    GetComponent<AudioSource>().volume = 1.0f;
                }
                FadeIn(0.0f, 1.0f, 3.0f);
                break;
            case 59:
                PlayAudio(3);
                
                break;
            case 60:
                // Advances to 61, which has no case. Five seconds later ChangeLevel loads
                // FullMenu.
                InvokeLevel(5.0f);
                break;
        }
        // Logs the state on every frame.
        Debug.Log("generalState: " + _generalState);
    }

    //Cambia el volumen de la chica
    private void ChangeFinalSceneVolume()
    {
        // Called by Invoke 2 seconds after ChangeFinalScene, and it looks the object up by name
        // again at that time.
        GameObject.Find("finalScene").GetComponent<BitSoundsEvents>().SetReduceVolume(true);
    }

    // Cambia la escena final de la chica y su aspecto
    private void ChangeFinalScene()
    {
        // The dead parameter is set and the delayed volume call is scheduled only if an object
        // named finalScene exists. The state advances either way.
        if (GameObject.Find("finalScene"))
        {
            
            GameObject.Find("finalScene").GetComponent<Animator>().SetBool("dead", true);
            Invoke("ChangeFinalSceneVolume", 2.0f);
        }
        ChangeState();
    }


    //Invoca el cambio de escena y cambio de estado
    private void InvokeLevel(float time)
    {
        // The state is bumped now so Update stops calling InvokeLevel. Otherwise it would schedule
        // another ChangeLevel on every frame.
        ChangeState();
        Invoke("ChangeLevel", time);
    }

    // Cambio de escena
    private void ChangeLevel()
    {
        ChangeState();
        // LoadScene replaces this scene, which ends the sequence.
        SceneManager.LoadScene("FullMenu");
    }

    // Reproduce el audio del índice
    public void PlayAudio(int _musicSelector)
    {
        // PlayOneShot lets the clip overlap anything already playing on this AudioSource. The
        // index must be within _sounds, and the state advance below makes each calling case run
        // once.
        GetComponent<AudioSource>().PlayOneShot(_sounds[_musicSelector]);
        ChangeState();
    }

    //FadeIn de la escena
    private void FadeIn(float start, float end, float duration)
    {

        // Each frame sets alpha = Lerp(start, end, elapsed / duration). For start 0, end 1 and
        // duration 2, alpha is 0.5 one second in. Once elapsed reaches duration, the clamp makes
        // alpha exactly end, so the next frame takes the else branch.
        if (GetComponent<GUITexture>().color.a < end)
        {
            float timeSinceStarted = Time.time - _startTime;
            float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);
            GetComponent<GUITexture>().color = new Color(0.0f, 0.0f, 0.0f, Mathf.Lerp(start, end, percentageComplete));


        }

        else
        {
            // On completion, this re-arms the start time for the next timed step and advances the
            // state.
            _startTime = Time.time;
            _startTimeActive = true;

            ChangeState();
        }
    }

    // FadeOut de la escena
    private void FadeOut(float start, float end, float duration)
    {
        // The first clause keeps fading while alpha is more than 0.01 above end. With start 1 and
        // end 0, the step can finish with alpha slightly above 0, such as 0.008, before the clamp
        // reaches 0. The second clause only applies when end exceeds start, which none of the
        // calls in Update do, since all pass 1 and 0.
        if (GetComponent<GUITexture>().color.a - end > 0.01 || ( GetComponent<GUITexture>().color.a == 0 && end > start))
        {
            float timeSinceStarted = Time.time - _startTime;
            float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);
            GetComponent<GUITexture>().color = new Color(0.0f, 0.0f, 0.0f, Mathf.Lerp(start, end, percentageComplete));


        }

        else
        {
            _startTime = Time.time;
            _startTimeActive = true;
            // Add state

            ChangeState();
        }
    }

    // Return the transparency of the plane
    private void ReturnColorPlane(GameObject plane)
    {
        // Keeps the material's RGB and sets its alpha to 1, making the plane fully opaque.
        float r = plane.GetComponent<Renderer>().material.color.r;
        float g = plane.GetComponent<Renderer>().material.color.g;
        float b = plane.GetComponent<Renderer>().material.color.b;

        plane.transform.GetComponent<Renderer>().material.color = new Color(r, g, b, 1.0f);
    }

    // Return color of alpha  plane
    private void ReturnColorPlane2(GameObject plane)
    {
        // Same as ReturnColorPlane, but sets alpha to 0 to hide the plane while keeping its tint.
        float r = plane.GetComponent<Renderer>().material.color.r;
        float g = plane.GetComponent<Renderer>().material.color.g;
        float b = plane.GetComponent<Renderer>().material.color.b;

        plane.transform.GetComponent<Renderer>().material.color = new Color(r, g, b, 0.0f);
    }

    // Change the transparency of the plane in every background
    private void FadeInPlane(float duration, GameObject plane)
    {

        // The alpha is interpolated from the plane's current value toward 0 by the elapsed
        // fraction, not from a fixed start, so it falls faster than linearly. With duration 3, at
        // 1.5 seconds each frame halves the current alpha. At the full duration the fraction is 1,
        // alpha becomes exactly 0, and the next frame completes.
        float timeSinceStarted = Time.time - _startTime;
        float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);


        if (plane.transform.GetComponent<Renderer>().material.color.a > 0.0f)
        {
            float r = plane.GetComponent<Renderer>().material.color.r;
            float g = plane.GetComponent<Renderer>().material.color.g;
            float b = plane.GetComponent<Renderer>().material.color.b;

            plane.transform.GetComponent<Renderer>().material.color = new Color(r, g, b, Mathf.Lerp(plane.transform.GetComponent<Renderer>().material.color.a, 0.0f, percentageComplete));


        }

        else
        {
            _startTime = Time.time;
            _startTimeActive = true;

            ChangeState();
        }
    }

    // Change the transparency of the plane in every background
    private void FadeOutPlane(float duration, GameObject plane)
    {

        // Mirror of FadeInPlane. Alpha rises from its current value toward 1, and the step
        // completes on the first frame it is 1 or more.
        float timeSinceStarted = Time.time - _startTime;
        float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);


        if (plane.transform.GetComponent<Renderer>().material.color.a < 1.0f)
        {
            float r = plane.GetComponent<Renderer>().material.color.r;
            float g = plane.GetComponent<Renderer>().material.color.g;
            float b = plane.GetComponent<Renderer>().material.color.b;

            plane.transform.GetComponent<Renderer>().material.color = new Color(r, g, b, Mathf.Lerp(plane.transform.GetComponent<Renderer>().material.color.a, 1.0f, percentageComplete));


        }

        else
        {
            _startTime = Time.time;
            _startTimeActive = true;

            ChangeState();
        }
    }
    private void MoveCamera(float duration)
    {
        // Completion needs the camera within 0.01 of the target, since a float Lerp may miss it
        // by a rounding step; the pan takes about `duration` seconds and then snaps.
        if (Vector3.Distance(Camera.main.transform.position, _finalPointCamera) > 0.01)
        {
            // Start the move camera
            float timeSinceStarted = Time.time - _startTime;
            float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);
            // Interpolates from _initialPointCamera, not from the current position, so the camera
            // jumps there on the first frame if it is elsewhere.
            Camera.main.transform.position = Vector3.Lerp(_initialPointCamera, _finalPointCamera, percentageComplete);
        }
        else
        {
            Camera.main.transform.position = _finalPointCamera;
            _startTimeActive = true;
            _startTime = Time.time;
            ChangeState();

        }

    }

    // Zoom the actual camera
    private void ZoomCamera(float duration)
    {
        // Grows orthographicSize up to _partialSize (3), interpolating from the current size, so
        // it approaches 3 faster than linearly. It reaches 3 exactly when the elapsed fraction is
        // 1. A size already at or above 3 ends the step at once and is snapped to 3.
        if (Camera.main.orthographicSize < _partialSize)
        {
             
            // Start the move camera
            float timeSinceStarted = Time.time - _startTime;
            float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);

            // Interpolate the zoom
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, _partialSize, percentageComplete);
            
        }
        else
        {
            Camera.main.orthographicSize = _partialSize;
            _startTimeActive = true;
            _startTime = Time.time;
            ChangeState();

        }
    }

    // Move at the same time that zoom camera
    private void MoveZoomCamera(float duration)
    {
        // This loop stops as soon as the size reaches 1 or the position comes within 0.01 of
        // _finalPointCamera2. Then both snap to their targets. If _finalSize is below or equal to
        // 1, the zoom may stop early.
        if (Camera.main.orthographicSize > 1.0f && Vector3.Distance(Camera.main.transform.position, _finalPointCamera2) > 0.01f)
        {

            // Start the move camera
            float timeSinceStarted = Time.time - _startTime;
            float percentageComplete = Mathf.Clamp(timeSinceStarted / duration, 0.0f, 1.0f);

            // Interpolate the zoom
            if (Camera.main.orthographicSize > _finalSize)
            {
                // The size restarts from _partialSize rather than from its current value, which
                // assumes ZoomCamera left it there.
                Camera.main.orthographicSize = Mathf.Lerp(_partialSize, _finalSize, percentageComplete);
            }
            if (Vector3.Distance(Camera.main.transform.position, _finalPointCamera2) > 0.0f)
            {
                // Position interpolates from _finalPointCamera, where MoveCamera left the camera.
                Camera.main.transform.position = Vector3.Lerp(_finalPointCamera, _finalPointCamera2, percentageComplete);
            }

        }
        else
        {
            Camera.main.transform.position = _finalPointCamera2;
            Camera.main.orthographicSize = _finalSize;
            _startTimeActive = true;
            _startTime = Time.time;
            ChangeState();

        }
    }

    // Move camera in specific points previously created in the stage
    public void MoveCameraExactPosition(GameObject finalPoint)
    {
        // Copies the given object's position to the main camera, with no interpolation and no
        // change of state.
        Camera.main.transform.position = finalPoint.transform.position;
    }
 
    // Change the background
   public void ChangeBackground()
    {
        
        // Uses the current index and then advances it, stopping at the last index. With three
        // textures, four calls show indices 0, 1, 2 and 2. The array needs at least one texture.
        _backgroundPlane.transform.GetComponent<Renderer>().material.SetTexture("_MainTex", _backgrounds[_backgroundCount]);
        if (_backgroundCount < _backgrounds.Length - 1)
        {
            _backgroundCount++;
        }
        ChangeState();
    }

    // Invoke next state in this level
    private void ChangeStateInvoke(float time)
    {
        // The immediate increment moves to a state with no case, so Update stops repeating this
        // call. Invoke adds the second increment after the given time. For example, 2 becomes 3
        // now and 4 two seconds later.
        _generalState++;
        Invoke("ChangeState", time);
    }

    // Change the general state and start the new state
    private void ChangeState()
    {
        // Increments by one. ChangeStateInvoke also increments the state directly before
        // scheduling this method.
        _generalState ++;
    }
}
