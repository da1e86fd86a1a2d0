/*
 * Drives the menu screens, the level-select menus and the pause controls through the scene host by
 * feeding it taps, touches, frames and elapsed seconds. The tests then check the PlayerPrefs keys,
 * the scene name and which objects are active. SaveProgress seeds saved checkpoint progress, and
 * AssertChosen checks the keys written when a checkpoint is picked. The two LayOut methods build a
 * level menu and store its lights, plane and slider in fields, so a test can inspect them after a
 * layout call. Most tests end by requiring Host.Errors to be empty.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Thirteen first-time keys. SaveProgress sets every one to false, and AssertChosen expects
    /// every one to be true only when checkpoint 0 is chosen.
    /// </summary>
    static readonly string[] FirstTimeFlags = { "FirstTimePortal", "FirstTimePowerUpShield", "FirstTimePowerUpJump",
        "FirstTimePowerUpPlayerSpeed", "FirstTimePowerUpLightSize", "FirstTimePowerDownLightSize", "FirstTimePowerUpLightSpeed",
        "FirstTimePowerUpLightSpeedUp", "FirstTimePowerUpBubble", "FirstTimePowerDownDissapearLight", "FirstTimePowerUpGravity",
        "FirstTimePowerActivator", "InitialMessage" };

    /// <summary>
    /// Center and Tap come from SceneTest; the tap lands on the middle of the texture's screen
    /// rectangle.
    /// </summary>
    static void Press(GUITexture button) => Tap(Center(button).x, Center(button).y);
    /// <summary>
    /// The object is looked up by name, so the call throws if nothing with that name exists in the
    /// current scene.
    /// </summary>
    static void Press(string name) => Press(GameObject.Find(name).GetComponent<GUITexture>());
    /// <summary>
    /// An 8×8 sprite. Tests compare it only by identity, never by its pixels.
    /// </summary>
    static Sprite Sprite8() => Sprite.Create(Tex(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);

    /// <summary>
    /// Each flag says whether the checkpoint at that index was reached. For example,
    /// SaveProgress(false, true, true) leaves checkpoint 0 locked and marks 1 and 2 as reached.
    /// </summary>
    static void SaveProgress(params bool[] reached)
    {
        PlayerPrefsX.SetBoolArray("LevelBool", reached);
        // The three saved positions differ, so AssertChosen can tell which index was picked: index
        // 0 gives (1,2,0) and index 1 gives (30,4,0).
        PlayerPrefsX.SetVector3Array("CheckVector", new[] { new Vector3(1, 2, 0), new Vector3(30, 4, 0), new Vector3(60, 5, 0) });
        // Clearing the flags here means AssertChosen can see whether the choice set them again.
        foreach (string flag in FirstTimeFlags) PlayerPrefsX.SetBool(flag, false);
    }

    /// <summary>
    /// For a chosen index n, this expects CountCheck to be n and StartCount to be n+1. Picking
    /// index 1 gives StartCount 2 and leaves every first-time flag false; index 0 turns them all
    /// true.
    /// </summary>
    static void AssertChosen(Vector3 spawn, int count)
    {
        Assert.Equal(spawn, PlayerPrefsX.GetVector3("CheckSpawn"));
        Assert.Equal(count, PlayerPrefs.GetInt("CountCheck"));
        Assert.Equal(count + 1, PlayerPrefs.GetInt("StartCount"));
        Assert.All(FirstTimeFlags, f => Assert.Equal(count == 0, PlayerPrefsX.GetBool(f)));
    }

    /// <summary>
    /// By the order the layouts use them, the default four are the active light, active hover,
    /// inactive light and inactive hover.
    /// </summary>
    static GameObject[] Lights(int count = 4)
    {
        var lights = new GameObject[count];
        for (int i = 0; i < count; i++) lights[i] = Make("Light" + i);
        return lights;
    }

    /// <summary>
    /// Logs each TouchLogicV2 callback together with currTouch, so a test can see which handlers
    /// fire, for which touch and in what order.
    /// </summary>
    class Probe : TouchLogicV2
    {
        public readonly List<string> log = new List<string>();
        public override void OnTouchBegan() => log.Add("Began" + currTouch);
        public override void OnTouchEnded() => log.Add("Ended" + currTouch);
        public override void OnTouchBeganAnywhere() => log.Add("BeganAny" + currTouch);
        public override void OnTouchMovedAnywhere() => log.Add("MovedAny" + currTouch);
        public override void OnTouchEndedAnywhere() => log.Add("EndedAny" + currTouch);
    }

    [Fact]
    public void TouchLogicV2_HandsEachTouchToItsHandlers()
    {
        Probe probe = Make("Probe", typeof(GUITexture), typeof(Probe)).GetComponent<Probe>();
        probe.GetComponent<GUITexture>().pixelInset = new Rect(100, 100, 200, 200);
        Host.Frame();
        Host.Touch(Host.Finger(150, 150, TouchPhase.Began), Host.Finger(900, 900, TouchPhase.Began, 1));
        Host.Frame();
        // Only the finger on the texture gets Began; both fingers get BeganAnywhere.
        Assert.Equal(new[] { "Began0", "BeganAny0", "BeganAny1" }, probe.log);
        probe.log.Clear();
        // The moved finger is listed first, and the log shows currTouch 0 for it and 1 for the
        // ending finger. So currTouch follows the position in the touch array, not the finger id
        // passed to Host.Finger.
        Host.Touch(Host.Finger(900, 800, TouchPhase.Moved, 1), Host.Finger(150, 150, TouchPhase.Ended));
        Host.Frame();
        Assert.Equal(new[] { "MovedAny0", "Ended1", "EndedAny1" }, probe.log);
        probe.log.Clear();
        // A tap off the texture reaches only the Anywhere handlers, under touch index 0.
        Tap(900, 150);
        Assert.Equal(new[] { "BeganAny0", "EndedAny0" }, probe.log);
    }

    [Fact]
    public void OptionsMenu_EachButtonLoadsItsScene()
    {
        GameObject loading = null;
        // The builder runs on every Host.Load, so each loop pass gets a fresh options screen and
        // `loading` ends up holding the last pass's object.
        Host.Register("GameOptions", () =>
        {
            MainCamera();
            loading = Make("LoadingMenu");
            loading.SetActive(false);
            Add<ScreenOptions>("Options", o => { o._SkinControls = Skin(); o._SkinCredits = Skin(); o._skinIntro = Skin(); o._skinBack = Skin(); o._loadingMenu = loading; });
        });
        // The names and scenes arrays pair up by index: "New Game" leads to GameControls,
        // "Continue" to GameCredits, "Back" to GameMenu and "ViewIntro" to Animacion.
        string[] names = { "New Game", "Continue", "Back", "ViewIntro" };
        string[] scenes = { "GameControls", "GameCredits", "GameMenu", "Animacion" };
        GameObject controls = null;
        for (int i = 0; i < names.Length; i++)
        {
            Host.Load("GameOptions");
            Host.Frame();
            // Tapping a point away from every button must leave the scene unchanged and write no
            // sceneIntro key.
            Tap(1900, 1000);
            Assert.Equal("GameOptions", Host.SceneName);
            // This is checked before every press, including the last, so only the ViewIntro press
            // can have set the key read after the loop.
            Assert.False(PlayerPrefs.HasKey("sceneIntro"));
            // After the loop this holds the button from the ViewIntro pass, the same pass whose
            // loading menu is checked below.
            controls = GameObject.Find("New Game");
            Press(names[i]);
            Assert.Equal(scenes[i], Host.SceneName);
        }
        Assert.Equal("sceneIntro", PlayerPrefs.GetString("sceneIntro"));
        Assert.True(loading.activeSelf);
        Assert.False(controls.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ControlScheme_ChangeButtonFlipsSchemeAndPreview()
    {
        // option1's skin gets the sizes 300 and 200. The ChangeControl inset checked below is
        // 324×216, which is 1.08 times each.
        GUISkin option1 = Skin(300, 200), option2 = Skin();
        Texture2D original = Tex(64, 64), joystickPreview = Tex(64, 64);
        Host.Register("GameControls", () =>
        {
            MainCamera();
            GameObject plane = Make("Preview", typeof(Renderer));
            plane.GetComponent<Renderer>().material.mainTexture = original;
            ScreenMobileControl s = plane.AddComponent<ScreenMobileControl>();
            s._skinMobileOption1 = option1; s._skinMobileOption2 = option2; s._skinBack = Skin(); s._controlTexture = joystickPreview;
        });
        Host.Load("GameControls");
        Host.Frame();
        Material preview = GameObject.Find("Preview").GetComponent<Renderer>().material;
        GUITexture change = GameObject.Find("ChangeControl").GetComponent<GUITexture>();
        Vector2 c = Center(change);
        Assert.Equal((324f, 216f), (change.pixelInset.width, change.pixelInset.height));
        Assert.Same(joystickPreview, preview.mainTexture);
        // A tap off every button leaves ChangeMobileControl unwritten, so it reads as the default
        // false.
        Tap(1900, 1000);
        Assert.False(PlayerPrefsX.GetBool("ChangeMobileControl", false));

        // When the touch begins, the pref flips and the button shows option1's active background,
        // but the preview keeps the joystick texture.
        Host.Touch(Host.Finger(c.x, c.y, TouchPhase.Began));
        Host.Frame();
        Assert.True(PlayerPrefsX.GetBool("ChangeMobileControl"));
        Assert.Same(option1.button.active.background, change.texture);
        Assert.Same(joystickPreview, preview.mainTexture);
        // Only when the touch ends does the preview switch to the material's original texture and
        // the button to option2's normal background.
        Host.Touch(Host.Finger(c.x, c.y, TouchPhase.Ended));
        Host.Frame();
        Assert.Same(original, preview.mainTexture);
        Assert.Same(option2.button.normal.background, change.texture);

        // A full tap flips everything back: the pref is false, the preview shows the joystick and
        // the button shows option1's normal background.
        Press("ChangeControl");
        Assert.False(PlayerPrefsX.GetBool("ChangeMobileControl"));
        Assert.Same(joystickPreview, preview.mainTexture);
        Assert.Same(option1.button.normal.background, change.texture);
        Press("Back");
        Assert.Equal("GameOptions", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Set by LayOutUiLevelMenu and replaced on every call; entries 0–3 are the four slider lights
    /// and entries 4 and 5 are the enable and disable markers.
    /// </summary>
    GameObject[] uiLights;

    /// <summary>
    /// Builds the Canvas → Menu → Mask → Container hierarchy and puts three checkpoints under the
    /// container, each of which loads "Game" when selected. The container is returned as `stage` so
    /// tests can move it or read its position.
    /// </summary>
    void LayOutUiLevelMenu(out UISelectLevel[] chk, out RectTransform stage)
    {
        Transform parent = null;
        foreach (string name in new[] { "Canvas", "Menu", "Mask" })
        {
            Transform t = Make(name, typeof(RectTransform)).transform;
            t.SetParent(parent, false);
            parent = t;
        }
        GameObject container = Make("Container", typeof(RectTransform), typeof(UISelectStage), typeof(UISlider));
        container.transform.SetParent(parent, false);
        chk = new UISelectLevel[3];
        var points = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            points[i] = Make("Chk" + i, typeof(Image), typeof(UISelectLevel));
            points[i].transform.SetParent(container.transform, false);
            chk[i] = points[i].GetComponent<UISelectLevel>();
            chk[i]._selectLevel = "Game";
        }
        uiLights = Lights(6);
        // The enable marker starts hidden so the test can see the selection turn it on.
        uiLights[4].SetActive(false);
        UISlider slider = container.GetComponent<UISlider>();
        slider.chkPoints = points;
        slider._activeLightLevel = uiLights[0]; slider._activeLightLevelHover = uiLights[1];
        slider._inactiveLightLevel = uiLights[2]; slider._inactiveLightLevelHover = uiLights[3];
        slider._enableLevel = new[] { uiLights[4], null };
        slider._disableLevel = new[] { uiLights[5] };
        slider.lockSprite = Sprite8();
        stage = (RectTransform)container.transform;
    }

    [Fact]
    public void LevelSelect_TouchChoosesReachedCheckpoint()
    {
        // Checkpoints 0 and 1 are reached and checkpoint 2 is not.
        SaveProgress(true, true, false);
        LayOutUiLevelMenu(out UISelectLevel[] chk, out RectTransform stage);
        Host.Frame();
        Assert.Equal(Vector3.zero, stage.localPosition);
        // Only the unreached checkpoint gets the lock sprite.
        Assert.NotNull(chk[2].GetComponent<Image>().sprite);
        Assert.Null(chk[0].GetComponent<Image>().sprite);

        // Touching a locked checkpoint writes nothing and creates no loading label.
        chk[2].OnTouch();
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("CountCheck"));
        Assert.Null(GameObject.Find("Loading"));

        chk[0].OnTouch();
        // Choosing index 0 writes spawn (1,2,0) and turns every first-time flag back on.
        AssertChosen(new Vector3(1, 2, 0), 0);
        Text label = GameObject.Find("Loading").GetComponent<Text>();
        // The "Loading" text is created directly under the Canvas.
        Assert.Equal("Canvas", label.transform.parent.name);
        Assert.False(chk[0].GetComponent<Image>().enabled);
        Assert.True(uiLights[4].activeSelf);
        Assert.False(uiLights[0].activeSelf || uiLights[5].activeSelf);
        // The scene name stays empty for one frame and changes to "Game" on the next, when the
        // label reads "LOADING...90%".
        Host.Frame();
        Assert.Equal("", Host.SceneName);
        Host.Frame();
        Assert.Equal("LOADING...90%", label.text);
        Assert.Equal("Game", Host.SceneName);

        // Reopening the menu after a choice lays it out again. The container then starts at x 90
        // instead of the 0 seen on the first layout.
        Host.Register("LevelMenu", () => LayOutUiLevelMenu(out _, out stage));
        Host.Load("LevelMenu");
        Host.Frame();
        Assert.Equal(new Vector3(90, 0, 0), stage.localPosition);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LevelSelect_SliderLightsCheckpointUnderCentre()
    {
        // Checkpoint 0, which sits under the centre at the start, is not reached, so the inactive
        // light is expected.
        SaveProgress(false, true, false);
        LayOutUiLevelMenu(out _, out RectTransform stage);
        Host.Frame();
        Assert.True(uiLights[2].activeSelf);
        Assert.False(uiLights[0].activeSelf || uiLights[1].activeSelf);
        // The hover light is still off after 1.01 s and on by 1.51 s.
        Host.Seconds(1.01f);
        Assert.False(uiLights[3].activeSelf);
        Host.Seconds(0.5f);
        Assert.True(uiLights[3].activeSelf);

        // Moving the container to x −300 puts a reached checkpoint under the centre; two frames
        // later the active light replaces the inactive pair.
        stage.localPosition = new Vector3(-300, 0, 0);
        Host.Frames(2);
        Assert.True(uiLights[0].activeSelf);
        Assert.False(uiLights[2].activeSelf || uiLights[3].activeSelf);
        Host.Seconds(1f);
        Assert.True(uiLights[1].activeSelf);

        // At x 100 the active light stays on, and at x −560 the menu switches back to the inactive
        // pair.
        stage.localPosition = new Vector3(100, 0, 0);
        Host.Frames(2);
        Assert.True(uiLights[0].activeSelf);
        stage.localPosition = new Vector3(-560, 0, 0);
        Host.Frames(2);
        Assert.True(uiLights[2].activeSelf);
        Assert.False(uiLights[0].activeSelf || uiLights[1].activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Set by LayOutLegacyLevelMenu so tests can reach the loading plane and the slider after the
    /// layout has run.
    /// </summary>
    GameObject plane;
    Slider2 slider2;

    /// <summary>
    /// The legacy menu lives on the main camera. Its three checkpoints are Renderer objects inside
    /// a container, and a hidden loading plane is expected to appear once a checkpoint is picked.
    /// </summary>
    void LayOutLegacyLevelMenu()
    {
        GameObject cam = MainCamera();
        slider2 = cam.AddComponent<Slider2>();
        slider2.contChkpoint = Make("Container");
        slider2.chkPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            slider2.chkPoints[i] = Make("Chk" + i, typeof(Renderer), typeof(SelectLevelMenu));
            slider2.chkPoints[i].transform.SetParent(slider2.contChkpoint.transform, false);
        }
        plane = Make("LoadingPlane");
        plane.SetActive(false);
        GameObject[] l = Lights();
        slider2._activeLightLevel = l[0]; slider2._activeLightLevelHover = l[1]; slider2._inactiveLightLevel = l[2]; slider2._inactiveLightLevelHover = l[3];
        slider2._LoadingPlane = plane;
        slider2._skinBackButton = Skin();
        slider2.blockTexture = Tex(4, 4);
    }

    [Fact]
    public void LegacyLevelSelect_TapSelectsUnlockedCheckpoint()
    {
        // Checkpoint 0 is locked, so its material should show blockTexture.
        SaveProgress(false, true, true);
        LayOutLegacyLevelMenu();
        Host.Frame();
        Assert.Same(slider2.blockTexture, slider2.chkPoints[0].GetComponent<Renderer>().material.mainTexture);
        // A tap while the locked checkpoint is current selects nothing and leaves the plane
        // hidden.
        Tap(900, 500);
        Assert.False(PlayerPrefs.HasKey("CountCheck"));
        Assert.False(plane.activeSelf);

        // arrowDown(true) moves on to checkpoint 1. The next tap selects it, which gives spawn
        // (30,4,0), CountCheck 1 and StartCount 2.
        slider2.arrowDown(true);
        Tap(900, 500);
        AssertChosen(new Vector3(30, 4, 0), 1);
        Assert.True(plane.activeSelf);
        Assert.Equal("Game", Host.SceneName);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Sends one finger from (900,500) through Began, Moved and Ended, with one frame for each
    /// phase, so the level menu sees a drag of (dx, dy).
    /// </summary>
    static void Swipe(float dx, float dy)
    {
        Host.Touch(Host.Finger(900, 500, TouchPhase.Began));
        Host.Frame();
        Host.Touch(Host.Finger(900 + dx, 500 + dy, TouchPhase.Moved));
        Host.Frame();
        Host.Touch(Host.Finger(900 + dx, 500 + dy, TouchPhase.Ended));
        Host.Frame();
    }

    [Fact]
    public void LegacyLevelSelect_DragAndBackDoNotSelect()
    {
        SaveProgress(true, true, true);
        Host.Register("LevelMenu", LayOutLegacyLevelMenu);
        Host.Load("LevelMenu");
        Host.Frame();
        // A 60-pixel drag must not select, while a (5,3) drag counts as a tap and picks checkpoint
        // 0.
        Swipe(60, 0);
        Assert.False(PlayerPrefs.HasKey("CountCheck"));
        Assert.Equal("LevelMenu", Host.SceneName);
        Swipe(5, 3);
        AssertChosen(new Vector3(1, 2, 0), 0);
        Assert.Equal("Game", Host.SceneName);

        Host.Load("LevelMenu");
        Host.Frame();
        // Back returns to GameMenu without showing the loading plane.
        Press("Back");
        Assert.Equal("GameMenu", Host.SceneName);
        Assert.False(plane.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Pause_PauseAndUnpauseTouches()
    {
        // The bubble flag is static and outlives other tests, so it is cleared before the pause
        // controls read it.
        PlayerController._bubble = false;
        GameObject cam = MainCamera();
        cam.AddComponent<FindPlayer>();
        cam.GetComponent<AudioSource>().volume = 0.8f;
        Sprite normal = Sprite8(), pressed = Sprite8();
        var sprites = new List<Image>();
        // Makes a parent object holding `buttons` children. Each child has an Image and a
        // UIChangeSprite whose normal sprite is shared, and every Image is recorded in `sprites`
        // for the reset check.
        GameObject Group(string name, int buttons)
        {
            GameObject group = Make(name);
            for (int i = 0; i < buttons; i++)
            {
                GameObject b = Make(name + i, typeof(Image), typeof(UIChangeSprite));
                b.GetComponent<UIChangeSprite>()._normalSprite = normal;
                b.transform.SetParent(group.transform, false);
                sprites.Add(b.GetComponent<Image>());
            }
            return group;
        }
        GameObject joystick = Make("Joystick"), joyBase = Make("JoyBase", typeof(UIJoyBase)), stick = Make("Stick", typeof(UIJoyStick));
        joyBase.transform.SetParent(joystick.transform, false);
        stick.transform.SetParent(joyBase.transform, false);
        UIPause pause = Make("ImagePause", typeof(Image), typeof(UIPause)).GetComponent<UIPause>();
        pause._buttonHorizontal = Group("Horizontal", 2); pause._buttonVertical = Group("Vertical", 2); pause._jumpButton = Group("Jump", 0);
        // The jump group has no children, so its own Image and UIChangeSprite are added directly.
        pause._jumpButton.AddComponent<Image>(); pause._jumpButton.AddComponent<UIChangeSprite>()._normalSprite = normal;
        sprites.Add(pause._jumpButton.GetComponent<Image>());
        pause._joystickHorizontal = joystick;
        UIUnpause unpause = Add<UIUnpause>("Resume");
        Host.Frame();
        // After the first frame the joystick scheme is showing and the two button groups are
        // hidden.
        Assert.True(joystick.activeSelf && pause._jumpButton.activeSelf);
        Assert.False(pause._buttonHorizontal.activeSelf || pause._buttonVertical.activeSelf);

        // Pressed sprites and moved sticks are planted here so the pause can be seen resetting
        // them.
        sprites.ForEach(s => s.sprite = pressed);
        joyBase.transform.localPosition = new Vector3(5, 0, 0);
        stick.transform.localPosition = new Vector3(3, 1, 0);
        pause.OnTouch();
        Assert.Equal(0, Time.timeScale);
        // Pausing drops the camera volume from 0.8 to 0.2, a quarter of it.
        Assert.Equal(0.2f, cam.GetComponent<AudioSource>().volume, 4);
        Assert.True(PlayerPrefsX.GetBool("Pause"));
        Assert.False(pause.GetComponent<Image>().enabled);
        // A second pause touch leaves the volume at 0.2. A second quartering would give 0.05.
        pause.OnTouch();
        Assert.Equal(0.2f, cam.GetComponent<AudioSource>().volume, 4);
        // The control hide, the sprite reset and the stick recentring appear after the next frame,
        // not during OnTouch.
        Host.Frame();
        Assert.False(joystick.activeSelf || pause._jumpButton.activeSelf);
        Assert.All(sprites, s => Assert.Same(normal, s.sprite));
        Assert.Equal(Vector3.zero, joyBase.transform.localPosition);
        Assert.Equal(Vector3.zero, stick.transform.localPosition);

        // Switching the pref while paused makes the resume show the button scheme and keep the
        // joystick hidden.
        PlayerPrefsX.SetBool("ChangeMobileControl", true);
        unpause.OnTouch();
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        // Unpausing restores the volume stored before the pause (0.8) and the time scale of 1.
        Assert.Equal(0.8f, cam.GetComponent<AudioSource>().volume, 4);
        Assert.False(PlayerPrefsX.GetBool("Pause"));
        Assert.True(pause.GetComponent<Image>().enabled);
        Assert.True(pause._buttonHorizontal.activeSelf && pause._jumpButton.activeSelf);
        Assert.False(joystick.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Pause_LegacyPauserMenu()
    {
        PlayerController._bubble = false;
        GameObject cam = MainCamera();
        cam.AddComponent<FindPlayer>();
        cam.AddComponent<AdMobScript>();
        Texture2D normalJump = Tex(10, 10), pressedJump = Tex(10, 10), option1 = Tex(10, 10), option2 = Tex(10, 10);
        TouchJump touchJump = Make("Jump", typeof(GUITexture), typeof(TouchJump)).GetComponent<TouchJump>();
        touchJump._normalButton = normalJump;
        touchJump._pressedButton = pressedJump;
        GUITexture jump = touchJump.GetComponent<GUITexture>();
        jump.texture = normalJump;
        // The jump button covers 1700–1850 × 50–200, so the touch at (1750,100) below lands on it.
        jump.pixelInset = new Rect(1700, 50, 150, 150);
        Pauser p = Make("Pause", typeof(GUITexture), typeof(Pauser)).GetComponent<Pauser>();
        GUITexture pauseTexture = p.GetComponent<GUITexture>();
        Texture2D pauseNormal = Tex(150, 100);
        pauseTexture.texture = pauseNormal;
        p._SeguirJugando = Skin(); p._Controles = Skin(); p._SalirMenu = Skin(); p._WinMenu = Skin();
        p._skinMobileOption1 = Skin(); p._skinMobileOption2 = Skin(); p._skinBack = Skin();
        p._textureOption1 = option1; p._textureOption2 = option2; p._pauseActive = Tex(100, 100);
        p._jumpButton = jump;
        p._buttonHorizontal = Make("Horizontal"); p._buttonVertical = Make("Vertical"); p._joystickHorizontal = Make("Joystick");
        Host.Frame();
        Assert.True(p._joystickHorizontal.activeSelf && jump.gameObject.activeSelf);
        // The pause texture is 150×100 and its inset becomes 405×270, which is 2.7 times each.
        Assert.Equal((405f, 270f), (pauseTexture.pixelInset.width, pauseTexture.pixelInset.height));

        // A tap away from every control leaves time running.
        Tap(960, 1000);
        Assert.Equal(1, Time.timeScale);
        Host.Touch(Host.Finger(1750, 100, TouchPhase.Began));
        Host.Frame();
        Assert.Same(pressedJump, jump.texture);
        Press(pauseTexture);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        // From a starting volume of 1, pausing leaves 0.25.
        Assert.Equal(0.25f, cam.GetComponent<AudioSource>().volume, 4);
        Assert.True(PlayerPrefsX.GetBool("Pause"));
        Assert.False(pauseTexture.enabled);
        Assert.False(jump.gameObject.activeSelf || p._joystickHorizontal.activeSelf);

        // The Control sub-menu replaces Continue and shows option1's texture in "Image";
        // ChangeControl then switches it to option2.
        Press("Control");
        Host.Frame();
        Assert.Null(GameObject.Find("Continue"));
        Assert.Same(option1, GameObject.Find("Image").GetComponent<GUITexture>().texture);
        Press("ChangeControl");
        Assert.True(PlayerPrefsX.GetBool("ChangeMobileControl"));
        Assert.Same(option2, GameObject.Find("Image").GetComponent<GUITexture>().texture);
        Press("Back");
        Host.Frame();
        Assert.Null(GameObject.Find("ChangeControl"));

        // Continue restores the time scale, the volume, the pause texture and the normal jump
        // texture.
        Press("Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1f, cam.GetComponent<AudioSource>().volume, 4);
        Assert.False(PlayerPrefsX.GetBool("Pause"));
        Assert.True(pauseTexture.enabled);
        Assert.Same(pauseNormal, pauseTexture.texture);
        Assert.Same(normalJump, jump.texture);
        // ChangeMobileControl was turned on inside the sub-menu, so resuming shows the horizontal
        // buttons and keeps the joystick hidden.
        Assert.True(p._buttonHorizontal.activeSelf && jump.gameObject.activeSelf);
        Assert.False(p._joystickHorizontal.activeSelf || p._paused);

        // A banner is shown first so that Exit can be seen hiding it while it loads FullMenu and
        // clears the pause state.
        cam.GetComponent<AdMobScript>().ShowBanner();
        Press(pauseTexture);
        Host.Frame();
        Press("Exit");
        Assert.False(BannerView.Last.IsShown);
        Assert.Equal("FullMenu", Host.SceneName);
        Assert.Equal(1, Time.timeScale);
        Assert.False(PlayerPrefsX.GetBool("Pause"));
        Assert.Empty(Host.Errors);
    }
}
