/*
 * Drives the game's cutscene and skip scripts inside the StandIn.Host scene and checks what they
 * leave behind. Each cutscene test builds a camera with its scripts and fills their fields with
 * plain Renderer objects from At. It then hands control to Play, which runs frames, reads the
 * state number each newest log line ends with, and calls back once per new state, so checks run on
 * the frame that state first appears. Afterwards the test checks the order of the states, chosen
 * durations through Took, the clips played and the scene loaded. The skip tests drive time, keys
 * and touches directly and read SceneName, Labels and the sceneIntro and skipEnable prefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StandIn.Host;
using static Xunit.Assert;

public class CutsceneTests : SceneTest
{
    /// <summary>
    /// Planes and sprites for the scenes: a Renderer object at (x, 0) whose material is white with
    /// the given alpha, set active or inactive last. Alpha, Shown and Near read back what the
    /// scripts did to it.
    /// </summary>
    static GameObject At(float x, bool active = true, float alpha = 1)
    {
        GameObject g = Make("o", typeof(Renderer));
        g.transform.position = new Vector3(x, 0);
        Rend(g).material.color = new Color(1, 1, 1, alpha);
        g.SetActive(active);
        return g;
    }

    static Renderer Rend(GameObject g) => g.GetComponent<Renderer>();
    /// <summary>
    /// Alpha and Shown read the material the scripts change: its colour's alpha and its main
    /// texture.
    /// </summary>
    static float Alpha(GameObject g) => Rend(g).material.color.a;
    static Texture Shown(GameObject g) => Rend(g).material.mainTexture;
    /// <summary>
    /// Alpha of the GUITexture that Cam puts on the camera, the fade the cutscenes drive. The tests
    /// expect 1 at their cuts and near 0 once the view is faded back.
    /// </summary>
    static float Veil(Component c) => c.GetComponent<GUITexture>().color.a;
    /// <summary>
    /// Textures from Tex(1, 1) to Tex(n, n); the tests only compare them by reference with Same.
    /// </summary>
    static Texture2D[] Texs(int n) => Enumerable.Range(1, n).Select(i => Tex(i, i)).ToArray();
    /// <summary>
    /// Clips are named s0 to s(n−1). Played joins a source's one-shot names with commas, so three
    /// clips each played once read s0,s1,s2.
    /// </summary>
    static AudioClip[] Clips(int n) => Enumerable.Range(0, n).Select(i => new AudioClip { name = "s" + i }).ToArray();
    static string Played(AudioSource a) => string.Join(",", a.oneShots.Select(c => c.name));
    /// <summary>
    /// Durations pass within 0.1 s either way. Took(1, 2.0, 3.08) passes with 1.08; Took(1, 2.0,
    /// 3.2) fails with 1.2.
    /// </summary>
    static void Took(float seconds, float from, float to) => InRange(to - from, seconds - 0.1f, seconds + 0.1f);
    /// <summary>
    /// Only x is checked, within 0.55 units, so a move that stops a little short of its target
    /// still passes.
    /// </summary>
    static void Near(float x, GameObject g) => InRange(g.transform.position.x, x - 0.55f, x + 0.55f);

    /// <summary>
    /// Holds the key and plays one frame, so the press has been seen before the next assertion.
    /// </summary>
    static void Press() { Key(true); Frame(); }
    static void Touch(params Touch[] touches) { Host.Touch(touches); Frame(); }
    /// <summary>
    /// Fingers sit at x = 5 + 50·id, y 5: finger 0 at (5, 5) and finger 1 at (55, 5), so two
    /// fingers never share a spot.
    /// </summary>
    static Touch Finger(TouchPhase phase, int id = 0) => Host.Finger(5 + 50 * id, 5, phase, id);

    /// <summary>
    /// The main camera gets a GUITexture, which Veil reads, before the given scripts are added in
    /// the order given.
    /// </summary>
    static GameObject Cam(params Type[] scripts)
    {
        GameObject cam = MainCamera();
        cam.AddComponent<GUITexture>();
        foreach (Type t in scripts) cam.AddComponent(t);
        return cam;
    }

    // Plays frames until the scene changes (at most `frames`); the time each logged state was first seen.
    static Dictionary<int, float> Play(int frames, Action<int> at)
    {
        var seen = new Dictionary<int, float>();
        string scene = SceneName;
        // The loop stops at the frame limit or on the first frame whose SceneName differs, so no
        // check runs against the next scene. After every frame the newest log line must end in an
        // integer after its last space; otherwise Logs.Last or int.Parse throws. A line ending in
        // 12 gives key 12. TryAdd keeps only the first time of each state, so the callback fires
        // once per state. Keys.Last is the key just added, because nothing is ever removed.
        for (int i = 0; i < frames && SceneName == scene; i++)
        {
            Frame();
            string log = Logs.Last();
            if (SceneName == scene && seen.TryAdd(int.Parse(log.Substring(log.LastIndexOf(' ') + 1)), Time.time)) at(seen.Keys.Last());
        }
        return seen;
    }

    /// <summary>
    /// Inputs for SceneIntro2: plane 1 starts hidden at alpha 0.3, planes 2 and 3 hidden, and
    /// planes 4 and 5 shown at alpha 0. There are two main backgrounds, one second background and
    /// three clips. The Canvas object is made so the Loading label has a parent, which the test
    /// checks at state 27.
    /// </summary>
    static SceneIntro2 Intro()
    {
        var s = Cam(typeof(SceneIntro2)).GetComponent<SceneIntro2>();
        s._backgroundPlane = At(0);
        s._backgroundPlanes = new[] { At(0), At(0, false, 0.3f), At(0, false), At(0, false), At(0, true, 0), At(0, true, 0) };
        s._backgrounds = Texs(2); s._backgrounds2 = Texs(1); s._sounds = Clips(3); s._font = new Font();
        s._enableLevel = new[] { At(0, false) }; s._disableLevel = new[] { At(0) };
        Make("Canvas");
        return s;
    }

    [Fact]
    public void Intro_PlaysItsStatesAndLoadsGame()
    {
        SceneIntro2 s = Intro();
        GameObject[] p = s._backgroundPlanes;
        AudioSource music = s.GetComponent<AudioSource>();
        Text label = null;
        // Each check runs on the frame its state first shows up. Plane 4 is shown by 12 with the
        // second background at alpha 0. The music is silent at 15, back at 0.75 by 22, and at 0.2
        // by 25 with all three clips played.
        var at = Play(2000, st =>
        {
            if (st == 1) Equal(1, Alpha(p[5]));
            if (st == 4) { Equal(1, Veil(s)); Same(s._backgrounds[0], Shown(s._backgroundPlane)); True(p[1].activeSelf && p[3].activeSelf && !p[4].activeSelf); }
            if (st == 8) Equal(0, Alpha(p[1]) + Alpha(p[3]));
            if (st == 12) { True(p[4].activeSelf); Same(s._backgrounds2[0], Shown(p[4])); Equal(0, Alpha(p[4])); }
            if (st == 15) Equal(0, music.volume);
            if (st == 20) { False(p[4].activeSelf); Same(s._backgrounds[1], Shown(s._backgroundPlane)); }
            if (st == 22) Equal(0.75f, music.volume);
            if (st == 25) { Equal(0.2f, music.volume); Equal("s0,s1,s2", Played(music)); }
            if (st == 27)
            {
                True(s._enableLevel[0].activeSelf && !s._disableLevel[0].activeSelf);
                label = GameObject.Find("Loading").GetComponent<Text>();
                Same(GameObject.Find("Canvas").transform, label.transform.parent);
                Equal("LOADING...00%", label.text);
            }
        });
        // Keys come back in insertion order, so equality with their sorted copy means each state
        // first appeared after every lower one.
        Equal(at.Keys.OrderBy(k => k), at.Keys);
        // Sample durations: about 1 s in state 2, 2 s from 13 to 15, and 3 s in state 25.
        Took(1, at[2], at[3]);
        Took(2, at[13], at[15]);
        Took(3, at[25], at[26]);
        // Time.time is read once Play has returned, on the frame the scene changed. So about 2.04
        // s pass from state 27 to the load of Game, while the label goes from LOADING...00% to
        // 90%.
        Took(2.04f, at[27], Time.time);
        Equal("Game", SceneName);
        Equal("LOADING...90%", label.text);
        Empty(Errors);
    }

    [Fact]
    public void Intro_OtherSceneIntroPrefOpensFullMenuOnce()
    {
        Register("Intro", () => Intro());
        // A sceneIntro pref other than Game makes the first run end in FullMenu and set the pref
        // to Game, so the second run of the same scene ends in Game.
        PlayerPrefs.SetString("sceneIntro", "sceneIntro");
        Load("Intro");
        Play(2000, _ => { });
        Equal("FullMenu", SceneName);
        Equal("Game", PlayerPrefs.GetString("sceneIntro"));
        Load("Intro");
        Play(2000, _ => { });
        Equal("Game", SceneName);
    }

    [Fact]
    public void LegacyIntro_StepsThroughCameraControllerToGameStart()
    {
        GameObject cam = Cam(typeof(CameraController), typeof(SceneIntro));
        var s = cam.GetComponent<SceneIntro>();
        AudioSource music = cam.GetComponent<AudioSource>();
        GameObject a = At(0), c = At(2), d = At(3), light = At(7, false);
        float[] two = { 2f };
        s._backgroundPlane = At(0); s._backgrounds = Texs(3); s._sounds = Clips(3);
        s._scene1sprites = new[] { a }; s._scene1finalPointsSprites = new[] { At(5) }; s._scene1durationSprites = two;
        s._scene2fadeSprites = new[] { At(1) }; s._scene2durationFadeSprite = 1; s._scene2durationFadeSprites = two;
        s._zoomPoint = At(4); s._durationZoom = 2;
        // One array serves as scene 3's sprites, fade sprites and movement sprites, so c must both
        // fade to 0 and reach x 8 by state 16.
        s._scene3Sprites = s._scene3fadeSprites = s._scene3movementSprites = new[] { c };
        s._scene3durationFadeSprite = 1; s._scene3finalPoint = new[] { At(8) }; s._scene3durationMovement = two;
        s._scene4Sprites = new[] { d }; s._scene4durationFadeSprite = 1; s._scene4finalPoint = new[] { At(9) }; s._scene4durationMovement = two;
        s._scene4resizeScale = 2; s._scene4durationResize = 2;
        s._scene5zoomPoint = At(6); s._scene5durationZoom = 2;
        s._scene6Lights = new[] { light }; s._scene6zoomPoint = At(-4); s._scene6durationZoom = 2;
        // The camera reaches the zoom point at x 4 by state 9 and is back at the origin at 10,
        // about 3 s later. By 33, scene 6's light is on and the camera is near x −4.
        var at = Play(4000, st =>
        {
            if (st == 2) Near(5, a);
            if (st == 3) { Equal(1, Veil(s)); Same(s._backgrounds[1], Shown(s._backgroundPlane)); }
            if (st == 9) Near(4, cam);
            if (st == 10) Equal(Vector3.zero, cam.transform.position);
            if (st == 16) { Equal(0, Alpha(c)); Near(8, c); }
            if (st == 24) { Equal(2, d.transform.localScale.x, 3); Near(9, d); Equal(1, Veil(s)); }
            if (st == 33) { True(light.activeSelf); Near(-4, cam); }
        });
        // Exactly the states 0 to 34, each first seen in this order.
        Equal(Enumerable.Range(0, 35), at.Keys);
        Took(5, at[2], at[3]);
        Took(3, at[9], at[10]);
        // 1.5π is about 4.71 s between states 33 and 34.
        Took(1.5f * Mathf.PI, at[33], at[34]);
        Equal("GameStart", SceneName);
        // s0 plays once, then s2 five times; s1 is never played.
        Equal("s0,s2,s2,s2,s2,s2", Played(music));
        Empty(Errors);
    }

    [Fact]
    public void CameraController_StepOfSeveralSpritesEndsWhenAllHaveArrived()
    {
        CameraController cc = Cam(typeof(CameraController)).GetComponent<CameraController>();
        GameObject far = At(0), grows = At(0);
        Frame();
        // GetGeneralState counts finished steps. This movement sends one sprite 0.2 units and
        // another 10 units. After ten frames the count is still 0, so the near sprite arriving
        // does not end the step; it ends only once the far one is near x 10.
        cc.InitializeSpriteMovement(new[] { At(0), far }, new[] { At(0.2f), At(10) }, 1, null, true, false, false);
        Frames(10);
        Equal(0, cc.GetGeneralState());
        while (cc.GetGeneralState() == 0) Frame();
        Near(10, far);
        // This fade raises the count to 2 only after about its 1 s duration; ten frames in, it is
        // still 1.
        cc.InitializeFadeSprites(new[] { At(0, true, 0), At(0) }, 1, new float[0], true, false);
        Frames(10);
        Equal(1, cc.GetGeneralState());
        Seconds(1);
        Equal(2, cc.GetGeneralState());
        GameObject done = At(0);
        done.transform.localScale = new Vector3(2, 2, 1);
        // A movement and a resize started together raise the count just once, to 3, after 2 s. The
        // resize takes grows from scale 1 to 2, while done already has scale 2 and only 0.2 units
        // to move.
        cc.InitializeSpriteMovement(new[] { grows, done }, new[] { At(0.2f), At(0.2f) }, 1, null, true, false, false);
        cc.InitializeResize(new[] { grows, done }, 2, 1);
        Seconds(2);
        Equal(3, cc.GetGeneralState());
        Equal(2, grows.transform.localScale.x);
        // A camera move over 1 s: by 1.5 s the count is 4 and the camera is near x 3.
        cc.InitializeCameraMovement(At(3), 1);
        Seconds(1.5f);
        Equal(4, cc.GetGeneralState());
        Near(3, cc.gameObject);
        // Each 0.05 camera fade ends within five frames. After the second call the count is 6 and
        // the fade's alpha is 0.
        cc.InitializeFadeCamera(true, false, 0.05f);
        Frames(5);
        Equal(5, cc.GetGeneralState());
        cc.InitializeFadeCamera(false, true, 0.05f);
        Frames(5);
        Equal(6, cc.GetGeneralState());
        Equal(0, Veil(cc));
    }

    [Fact]
    public void Ending_PlaysThroughCreditsAndLogoToFullMenu()
    {
        SceneFinal2 f = Cam(typeof(SceneFinal2)).GetComponent<SceneFinal2>();
        f._backgroundPlanes = new[] { At(0), At(0), At(0), At(0, true, 0) };
        f._backgroundPlane = At(0); f._directLight = At(0); f._backgrounds = Texs(3); f._backgrounds2 = Texs(1); f._sounds = Clips(4);
        f._ekgAnimation = At(0, false); f._Credits = At(0, false); f._LogoComa = At(0, false);
        // Pans whose last lerp step misses its target by a rounding step.
        f._initialPointCamera = new Vector3(-5, 0); f.transform.position = new Vector3(0.1f, 0); f._finalPointCamera2 = new Vector3(-2, 2); f._finalSize = 2;
        // The object named finalScene carries an Animator, an AudioSource and BitSoundsEvents. By
        // state 40 its Animator's dead flag is set, and by 42 its volume is below 1.
        GameObject girl = Make("finalScene", typeof(Animator), typeof(AudioSource), typeof(BitSoundsEvents));
        GameObject[] p = f._backgroundPlanes;
        Camera cam = f.GetComponent<Camera>();
        AudioSource music = f.GetComponent<AudioSource>();
        var at = Play(5000, st =>
        {
            if (st == 2) { Equal(1, Alpha(p[3])); Equal(0, Alpha(p[2])); }
            if (st == 7) { Same(f._backgrounds[0], Shown(f._backgroundPlane)); Same(f._backgrounds2[0], Shown(p[2])); Equal(0, Alpha(p[2])); }
            if (st == 11) Equal(0, music.volume);
            if (st == 18) { Equal(0.75f, music.volume); Equal(1, Alpha(p[2])); False(p[2].activeSelf); }
            // Exact equality here means the 5 s pan lands on the second camera point and size 2,
            // even though its last lerp step falls short.
            if (st == 27) { Equal(f._finalPointCamera2, cam.transform.position); Equal(2, cam.orthographicSize); }
            if (st == 29) Same(f._backgrounds[2], Shown(f._backgroundPlane));
            if (st == 40) True(f._ekgAnimation.activeSelf && girl.GetComponent<Animator>().GetBool("dead"));
            if (st == 42) True(girl.GetComponent<AudioSource>().volume < 1);
            if (st == 45) True(f._Credits.activeSelf && !f._backgroundPlane.activeSelf);
            if (st == 53) { True(f._LogoComa.activeSelf); False(f._Credits.activeSelf || f._directLight.activeSelf); }
        });
        // About 2 s in state 4 and 5 s from 26 to 27. Then 5 s after state 61 the scene becomes
        // FullMenu, with each of the four clips played once, in order.
        Equal(at.Keys.OrderBy(k => k), at.Keys);
        Took(2, at[4], at[5]);
        Took(5, at[26], at[27]);
        Took(5, at[61], Time.time);
        Equal("FullMenu", SceneName);
        Equal("s0,s1,s2,s3", Played(music));
        Empty(Errors);
    }

    [Fact]
    public void LegacyEnding_StepsThroughCameraControllerToTheLastFade()
    {
        GameObject cam = Cam(typeof(CameraController), typeof(SceneFinal));
        var f = cam.GetComponent<SceneFinal>();
        GameObject sp = At(1), people = At(20), light = At(7, false);
        // people starts with its renderer off; by state 26 the scene has turned it on.
        Rend(people).enabled = false;
        f._backgroundPlane = At(0); f._backgrounds = Texs(3); f._sounds = Clips(0);
        f._scene0initialPoint = At(-1); f._scene0zoomPoint = At(2); f._scene0durationZoom = 2;
        f._scene1Sprites = new[] { sp }; f._scene1durationFadeSprite = 1; f._scene1finalPoint = new[] { At(3) };
        // One array gives scene 1 both its movement durations and its fade-sprite durations.
        f._scene1durationMovement = f._scene1durationFadeSprites = new[] { 2f };
        f._scene1resizeScale = 2; f._scene1durationResize = 2;
        f._scene2Lights = new[] { light }; f._scene2zoomPoint = At(-3); f._scene2durationZoom = 2;
        f._scene3zoomPoint = new[] { At(10), At(12), At(14) }; f._scene3durationZoom = new[] { 1f, 2f, 3f };
        f._scene4zoomPoint = At(-6); f._scene4durationZoom = 2;
        f._scene5Sprites = new[] { people };
        // No scene is loaded here, so Play runs all 2900 frames. By the end the fade must be at or
        // below 0.01 with the third background on the plane.
        var at = Play(2900, st =>
        {
            if (st == 2) Near(2, cam);
            if (st == 3) { Equal(Vector3.zero, cam.transform.position); Same(f._backgrounds[1], Shown(f._backgroundPlane)); Equal(1, Veil(f)); }
            if (st == 10) { Equal(2, sp.transform.localScale.x, 3); Near(3, sp); False(Rend(sp).enabled); Equal(1, Veil(f)); }
            if (st == 13) { True(light.activeSelf); Near(-3, cam); }
            if (st == 15) False(light.activeSelf);
            if (st == 26) True(Rend(people).enabled);
        });
        // States 0 to 28 in order. The steps 4→5, 11→12 and 27→28 each take about 5 s, and 13→14
        // about 1.5π ≈ 4.71 s.
        Equal(Enumerable.Range(0, 29), at.Keys);
        Took(5, at[4], at[5]);
        Took(5, at[11], at[12]);
        Took(1.5f * Mathf.PI, at[13], at[14]);
        Took(5, at[27], at[28]);
        True(Veil(f) <= 0.01f);
        Same(f._backgrounds[2], Shown(f._backgroundPlane));
        Equal("", SceneName);
        Empty(Errors);
    }

    [Fact]
    public void SkipIntroText_IgnoresTouchesDuringItsDelayThenLoadsGame()
    {
        GameObject shown = At(0, false), hidden = At(0), canvas = Make("Canvas");
        var skip = Make("Skip", typeof(Text), typeof(UITextToSkipIntro)).GetComponent<UITextToSkipIntro>();
        skip.transform.SetParent(canvas.transform, false);
        skip._useActivator = skip._flashing = true; skip._messageMobile = "Touch to skip";
        skip._enableLevel = new[] { shown }; skip._disableLevel = new[] { hidden };
        Text text = skip.GetComponent<Text>();
        // A touch 1 s in is ignored. One second later there is still no Loading label, shown is
        // still off, and the text is transparent with its mobile message.
        Seconds(1); skip.OnTouch(); Seconds(1);
        Null(GameObject.Find("Loading"));
        False(shown.activeSelf);
        Equal(0, text.color.a);
        Equal("Touch to skip", text.text);
        Seconds(2);
        True(text.color.a > 0.3f);
        // The Loading label exists right after the touches, with no frame played. The scene change
        // to Game comes within the next two frames, and by then the label reads 90%.
        skip.OnTouch(); skip.OnTouch();
        Text label = GameObject.Find("Loading").GetComponent<Text>();
        Same(canvas.transform, label.transform.parent);
        True(shown.activeSelf && !hidden.activeSelf);
        Equal(0, text.color.a);
        Frames(2);
        Equal("Game", SceneName);
        Equal("LOADING...90%", label.text);
    }

    [Fact]
    public void SkipIntroText_OtherSceneIntroPrefOpensFullMenuAndResetsIt()
    {
        PlayerPrefs.SetString("sceneIntro", "sceneIntro");
        var skip = Make("Skip", typeof(Text), typeof(UITextToSkipIntro)).GetComponent<UITextToSkipIntro>();
        skip._enableLevel = skip._disableLevel = new GameObject[0];
        Frame(); skip.OnTouch(); Frames(2);
        Equal("FullMenu", SceneName);
        Equal("Game", PlayerPrefs.GetString("sceneIntro"));
    }

    [Fact]
    public void SkipIntroGUI_KeyGoesOnOnlyWhileItsPrefIsTrue()
    {
        GameObject loading = At(0, false);
        Add<SkipIntroGUI>("skip", g => { g.skinIntroMesagge = Skin(); g.message = "Press a key"; g.NextLevel = "GameMenu"; g._prefabSkip = "introSeen"; g.width1 = 400; g._LoadingPlane = loading; });
        PlayerPrefsX.SetBool("skipEnable", true);
        // skipEnable alone is not enough: with the introSeen pref (the one _prefabSkip names)
        // unset, a key does nothing and no label is drawn.
        Key(true); Frames(2);
        Empty(Labels);
        Equal("", SceneName);
        PlayerPrefsX.SetBool("introSeen", true);
        Frame();
        Equal("Press a key", Labels.Single().text);
        // The rect fits a 1920×1080 view: 760 = (1920 − 400) / 2 centres the 400-wide label, and
        // 810 = 1080 × 0.75.
        Equal(new Rect(760, 810, 400, 0), Labels[0].rect);
        Press();
        True(loading.activeSelf);
        Equal("GameMenu", SceneName);
    }

    [Fact]
    public void SkipIntroGUI_StartSceneWaitsItsDelayThenRoutesBySceneIntro()
    {
        Register("Start", () => Add<SkipIntroGUI>("skip", g => { g.skinIntroMesagge = Skin(); g._startScene = g._useActivator = true; }));
        PlayerPrefsX.SetBool("skipEnable", true);
        PlayerPrefs.SetString("sceneIntro", "sceneIntro");
        Load("Start");
        // Presses before 3 s are ignored. At 2.9 s nothing loads. A press at about 3.1 s loads
        // GameMenu, because the pref is not Game, and sets the pref to Game. The next run's press
        // after 3.1 s then loads Game.
        Seconds(2.9f);
        Press();
        Equal("Start", SceneName);
        Seconds(0.2f);
        Press();
        Equal("GameMenu", SceneName);
        Equal("Game", PlayerPrefs.GetString("sceneIntro"));
        Load("Start");
        Seconds(3.1f);
        Press();
        Equal("Game", SceneName);
    }

    [Fact]
    public void BackToOptMnu_KeyGoesOnWhileSkipIsEnabled()
    {
        Add<BackToOptMnu>("back", b => { b.skinIntroMesagge = Skin(); b.message = "Press a key"; b.NextLevel = "GameOptions"; b.width1 = 400; });
        // With skipEnable false, no label is drawn and a key press loads nothing.
        PlayerPrefsX.SetBool("skipEnable", false);
        Press();
        Empty(Labels);
        Equal("", SceneName);
        PlayerPrefsX.SetBool("skipEnable", true);
        Frames(49);
        Equal("Press a key", Labels.Single().text);
        Equal(0.5f, Labels[0].color.a, 3);
        Press();
        Equal("GameOptions", SceneName);
    }

    [Fact]
    public void SkipInMenu_FirstTouchGoesOnUnlessOneWasHeldAtOpening()
    {
        Register("Menu", () => Add<SkipInMenu>("skip", s => { s.skinIntroMesagge = Skin(); s._touchMessage = "Touch to go on"; s.NextLevel = "FullMenu"; }));
        Load("Menu");
        Frame();
        // Opened with no touch held, the first new touch loads FullMenu.
        Touch(Finger(TouchPhase.Began));
        Equal("FullMenu", SceneName);
        Load("Menu");
        // Reopened while finger 0 is already down, neither its move nor a second finger's new
        // touch loads anything, though the label is drawn. Only after both lift does a new touch
        // load FullMenu.
        Touch(Finger(TouchPhase.Stationary));
        Touch(Finger(TouchPhase.Moved), Finger(TouchPhase.Began, 1));
        Equal("Touch to go on", Labels.Single().text);
        Touch(Finger(TouchPhase.Ended), Finger(TouchPhase.Ended, 1));
        Equal("Menu", SceneName);
        Touch(Finger(TouchPhase.Began));
        Equal("FullMenu", SceneName);
    }

    [Fact]
    public void SkipToLevel_FlashesThenANewTouchLoadsItsLevel()
    {
        GameObject go = Make("touch", typeof(Text));
        var skip = go.AddComponent<SkipToLevel>();
        skip._messageTouch = "Touch to play"; skip._selectLevel = "Level1";
        Text text = go.GetComponent<Text>();
        float top = 0;
        // Over 100 frames the alpha peaks near 0.8 and is well down again by the end, so the text
        // flashes rather than fading in once.
        for (int i = 0; i < 100; i++) { Frame(); top = Math.Max(top, text.color.a); }
        Equal("Touch to play", text.text);
        InRange(top, 0.79f, 0.81f);
        True(text.color.a < top - 0.1f);
        // Only a touch in its Began phase loads the level; a moving one does nothing.
        Touch(Finger(TouchPhase.Moved));
        Equal("", SceneName);
        Touch(Finger(TouchPhase.Began));
        Equal("Level1", SceneName);
        Equal(0, text.color.a);
    }

    [Fact]
    public void SkipIntro_TextFlashesUpAndDown()
    {
        TextMesh text = Make("skip", typeof(TextMesh), typeof(SkipIntro)).GetComponent<TextMesh>();
        var alphas = new List<float>();
        // The TextMesh alpha first reaches exactly 1 somewhere between the 81st and 101st frame,
        // then falls to 0. Its GUI label, a 1920×64 strip at y 1016 (1080 − 64), copies the last
        // alpha to two places.
        for (int i = 0; i < 200; i++) { Frame(); alphas.Add(text.color.a); }
        int top = alphas.IndexOf(1);
        InRange(top, 80, 100);
        Equal(0, alphas.Skip(top).Min());
        Equal(new Rect(0, 1016, 1920, 64), Labels.Single().rect);
        Equal(alphas.Last(), Labels[0].color.a, 2);
    }

    [Fact]
    public void UITextToActive_FlashesThenTouchSwapsItsLists()
    {
        GameObject level = At(0, false), menu = At(0), both = At(0);
        GameObject go = Make("text", typeof(Text));
        Text text = go.GetComponent<Text>();
        text.color = new Color(1, 1, 1, 0.5f);
        var act = go.AddComponent<UITextToActive>();
        act._flashing = true; act._messageMobile = "Touch to start";
        // both is on both lists and must end hidden, so disabling wins over enabling.
        act._enableLevel = new[] { level, both }; act._disableLevel = new[] { menu, both };
        float top = 0;
        // Starting at 0.5, the alpha peaks near 0.5 within 90 frames and ends at least 0.2 lower.
        for (int i = 0; i < 90; i++) { Frame(); top = Math.Max(top, text.color.a); }
        Equal("Touch to start", text.text);
        InRange(top, 0.49f, 0.51f);
        True(text.color.a < top - 0.2f);
        act.OnTouch();
        Equal(0, text.color.a);
        True(level.activeSelf);
        False(menu.activeSelf || both.activeSelf);
    }
}
