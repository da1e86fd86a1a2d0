/*
 * Runs the game's effect, layout, audio and service scripts in the StandIn.Host scene and checks
 * their visible results. Each test builds objects with Make or Add and moves time with Frame,
 * Frames or Seconds. Some send Unity messages such as OnBecameVisible or OnTriggerEnter2D by name.
 * The tests then read back transforms, colours, drawn labels, logs and opened addresses. Helpers
 * build a fading TextMesh, named meshes, level sprites and GUITexture bars, and compare floats and
 * vectors within 0.01.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
    /// <summary>
    /// A TextMesh reading Wake up with a BackGroundMessage. The tests use type 1 for the fade, 2
    /// for growth and 3 for the colour swing, each with a 1 s fade, scale 1.1 and the given colour.
    /// </summary>
    static TextMesh Message(int type, Color color)
    {
        var text = Add<TextMesh>("Message", t => { t.text = "Wake up"; t.color = Color.white; });
        var m = text.gameObject.AddComponent<BackGroundMessage>();
        m._type = type; m._fadeDuration = 1; m._scale = 1.1f; m._color = color;
        return text;
    }

    /// <summary>
    /// The object and its shared mesh get the same name. FormatScreen gives different scales below
    /// for Plane, Quad and Cube at the same origin.
    /// </summary>
    static GameObject Mesh(string mesh, Vector3 at)
    {
        var go = Make(mesh, typeof(MeshFilter));
        go.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = mesh };
        go.transform.position = at;
        return go;
    }

    static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);
    /// <summary>
    /// Vectors pass when less than 0.01 apart, and a failure message shows both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

    [Fact]
    public void BackGroundMessage_FadesInAndOutOnlyWhileOnScreen()
    {
        TextMesh text = Message(1, Color.white);
        // Before OnBecameVisible the text is empty and the alpha stays at 1. Once visible, the
        // alpha is about 0.5, 1, 0.5 and 0 at 1.5, 2.5, 3.5 and 4.5 s. OnBecameInvisible empties
        // the text again.
        Host.Seconds(1.2f);
        Assert.Equal("", text.text);
        Assert.Equal(1, text.color.a);
        text.SendMessage("OnBecameVisible");
        Assert.Equal("Wake up", text.text);
        Host.Seconds(1.5f);
        Assert.InRange(text.color.a, 0.4f, 0.6f);
        Host.Seconds(1);
        Assert.Equal(1, text.color.a);
        Host.Seconds(1);
        Assert.InRange(text.color.a, 0.4f, 0.6f);
        Host.Seconds(1);
        Assert.Equal(0, text.color.a);
        text.SendMessage("OnBecameInvisible");
        Assert.Equal("", text.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackGroundMessage_GrowsAndSwingsColourOnlyWhileOnScreen()
    {
        TextMesh grow = Message(2, Color.white), swing = Message(3, new Color(1, 0, 0));
        // Unseen for ten frames, neither object changes. Once seen, green matches 0.9 per frame,
        // 0.9^10 ≈ 0.349 after ten frames, and comes back to 0.5–0.7 by forty. The scale is 1.05
        // after ten frames and 1.015 after forty, and it holds still once invisible.
        Host.Frames(10);
        Assert.Equal(1, grow.transform.localScale.x);
        Assert.Equal(1, swing.color.g);
        grow.SendMessage("OnBecameVisible");
        swing.SendMessage("OnBecameVisible");
        Host.Frames(10);
        Near(1.05f, grow.transform.localScale.x);
        Near((float)System.Math.Pow(0.9, 10), swing.color.g);
        Host.Frames(30);
        Near(1.015f, grow.transform.localScale.x);
        Assert.InRange(swing.color.g, 0.5f, 0.7f);
        grow.SendMessage("OnBecameInvisible");
        float scale = grow.transform.localScale.x;
        Host.Frames(5);
        Assert.Equal(scale, grow.transform.localScale.x);
    }

    [Fact]
    public void MessageInGame_ShowsItsTextForItsTimeWhileNotPaused()
    {
        Add<MessageInGame>("Message", m => { m.text = "Run!"; m.textDuration = 1; });
        Host.Frame();
        DrawnLabel label = Assert.Single(Host.Labels);
        Assert.Equal("Run!", label.text);
        // The label sits at x = 1920 × 0.43 − 72 = 753.6 and y = 1080 × 0.3 = 324.
        Near(1920 * 0.43f - 72, label.rect.x);
        Near(1080 * 0.3f, label.rect.y);
        // With timeScale 0 the label is not drawn, and 2 s do not use up its 1 s. Back at
        // timeScale 1 it is drawn again for about one more second.
        Time.timeScale = 0;
        Host.Seconds(2);
        Assert.Empty(Host.Labels);
        Time.timeScale = 1;
        Host.Frame();
        Assert.Single(Host.Labels);
        Host.Seconds(1);
        Assert.Empty(Host.Labels);
    }

    [Fact]
    public void EcgBackgroundEffect_PulsesOncePlaneByPlaneThenKeepsOnlyTheLast()
    {
        GameObject[] planes = Enumerable.Range(0, 5).Select(i => Make("Ecg" + i)).ToArray();
        Add<EcgBackgroundEffect>("Ecg", e => e._planeEcg = planes);
        string Lit() => string.Concat(planes.Select(p => p.activeSelf ? "1" : "0"));
        // Planes are checked at frames 1, 2, 60, 120, 195, 252 and 552. The last plane stays on
        // throughout. The lit one among planes 0 to 3 moves along once, from 0 at frame 2 to 3 at
        // 195. From 252 on, only the last plane is on.
        Host.Frame();
        Assert.Equal("00001", Lit());
        Host.Frame();
        Assert.Equal("10001", Lit());
        Host.Frames(58);
        Assert.Equal("01001", Lit());
        Host.Frames(60);
        Assert.Equal("00101", Lit());
        Host.Frames(75);
        Assert.Equal("00011", Lit());
        Host.Frames(57);
        Assert.Equal("00001", Lit());
        Host.Frames(300);
        Assert.Equal("00001", Lit());
    }

    [Fact]
    public void LoopingEffects_SpinPulseBobAndRenderEachFrame()
    {
        var spin = Add<Rotation>("Spin");
        var light = Add<ResizeFrontLight>("FrontLight", r => r.resizeLenght = 0.25f);
        var power = Add<ResizePowerUp>("PowerUp", r => { r.resizeLenght = 0.25f; r._initialFactor = 2; });
        GameObject a = Make("a"), b = Make("b");
        a.transform.position = new Vector3(1, 2, 0);
        b.transform.position = new Vector3(3, 2, 0);
        Add<SenoidalEffect>("Wave", w => w._elements = new[] { a, b });
        var map = Add<RenderMap>("Map");
        Renderer tile = Make("Tile", typeof(Renderer)).GetComponent<Renderer>();
        tile.transform.SetParent(map.transform, false);
        // After six frames the spin is at 60°, and after eleven at 110°, 10° a frame. The wave
        // sets each element's y to sin(5·Time.time + its index) + 2, around its start y of 2, and
        // leaves x alone. The tile under RenderMap stays off until Render is set.
        Host.Frames(6);
        Near(60, spin.transform.eulerAngles.z);
        Near(new Vector3(0.5f, 0.5f, 1), light.transform.localScale);
        Assert.Equal(0.5f, power.transform.localScale.x);
        Near(new Vector3(1, Mathf.Sin(Time.time * 5) + 2, 0), a.transform.position);
        Near(Mathf.Sin(Time.time * 5 + 1) + 2, b.transform.position.y);
        Assert.False(tile.enabled);
        // The power-up stays at scale 0.5 until OnBecameVisible and reaches 1.25 five frames
        // later. It is still near 1.25 a frame after OnBecameInvisible. The front light gets no
        // visibility message and goes from 0.5 after six frames to 1.25 after eleven.
        power.SendMessage("OnBecameVisible");
        map.Render = true;
        Host.Frames(5);
        Near(110, spin.transform.eulerAngles.z);
        Near(1.25f, light.transform.localScale.x);
        Near(1.25f, power.transform.localScale.x);
        Assert.True(tile.enabled);
        power.SendMessage("OnBecameInvisible");
        Host.Frame();
        Near(1.25f, power.transform.localScale.x);
    }

    [Fact]
    public void Comet_FliesItsLegsAndFallsWhenThePlayerTouchesIt()
    {
        GameObject n0 = Make("n0"), n1 = Make("n1");
        n0.transform.position = new Vector3(3, -4, 0);
        n1.transform.position = new Vector3(6, 0, 0);
        GameObject comet = Make("Comet", typeof(Animator), typeof(CometMovement), typeof(CometAnimation));
        comet.GetComponent<CometMovement>()._next = new[] { n0, n1 };
        comet.GetComponent<CometMovement>().slowSpeed = 1;
        comet.GetComponent<CometAnimation>()._finalPosition = n1;
        Animator anim = comet.GetComponent<Animator>();
        GameObject rock = Make("Rock", typeof(BoxCollider2D)), player = Make("Player", typeof(BoxCollider2D));
        player.tag = "Player";
        GameObject rising = Make("Rising", typeof(CometMovement));
        rising.GetComponent<CometMovement>()._next = new[] { Make("Up") };
        rising.GetComponent<CometMovement>()._next[0].transform.position = new Vector3(3, 4, 0);
        // A CometMovement with an empty _next only logs the hint shown below; no error is raised.
        Make("Lost", typeof(CometMovement)).GetComponent<CometMovement>()._next = new GameObject[0];
        Host.Frame();
        Assert.Equal(new[] { "Please, add EmptyGameObject to Element inside the Size." }, Host.Logs);
        Assert.Empty(Host.Errors);
        // The headings fit the angle from the origin to the first node plus 90°, in whole degrees:
        // atan2(−4, 3) ≈ −53.13° gives 37, and atan2(4, 3) ≈ 53.13° gives 143.
        Assert.Equal(37, comet.transform.eulerAngles.z);
        Assert.Equal(143, rising.transform.eulerAngles.z);
        // Only the Player-tagged collider sets Down; the untagged rock does not.
        comet.SendMessage("OnTriggerEnter2D", rock.GetComponent<Collider2D>());
        Assert.False(anim.GetBool("Down"));
        comet.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.True(anim.GetBool("Down"));
        // The comet is halfway to n0, which is 5 units out, after 24 frames and at n0 30 frames
        // later. It reaches n1 about 1.2 s after that, where Down turns off, and 0.3 s later its x
        // lies between 0 and 1.
        Host.Frames(24);
        Near(new Vector3(1.5f, -2, 0), comet.transform.position);
        Host.Frames(30);
        Near(n0.transform.position, comet.transform.position);
        Assert.True(anim.GetBool("Down"));
        Host.Seconds(1.2f);
        Near(n1.transform.position, comet.transform.position);
        Assert.False(anim.GetBool("Down"));
        Host.Seconds(0.3f);
        Assert.InRange(comet.transform.position.x, 0, 1);
    }

    [Fact]
    public void DestroyObject_DestroyAnimationRemovesTheObjectAtFrameEnd()
    {
        var blast = Add<DestroyObject>("Blast");
        Make("Spark").transform.SetParent(blast.transform, false);
        Host.Frame();
        // DestroyAnimation leaves the object in place until the frame ends; after one more frame
        // it and its child are both gone.
        blast.DestroyAnimation();
        Assert.NotNull(GameObject.Find("Blast"));
        Host.Frame();
        Assert.Null(GameObject.Find("Blast"));
        Assert.Null(GameObject.Find("Spark"));
    }

    [Fact]
    public void ControllerSelector_ActivatesTheMobilePlaneOnly()
    {
        GameObject desktop = Make("PlaneDesktop"), skip = Make("SkipDesktop"), mobile = Make("PlaneMobile");
        skip.SetActive(false);
        mobile.SetActive(false);
        Add<ControllerSelector>("Selector", c => { c._planeDesktop = desktop; c._skipDesktop = skip; c._planeMobile = mobile; });
        // Only the mobile plane changes: it turns on, while the desktop plane stays on and the
        // skip object stays off.
        Host.Frame();
        Assert.True(mobile.activeSelf);
        Assert.True(desktop.activeSelf);
        Assert.False(skip.activeSelf);
    }

    /// <summary>
    /// A 200×100 px sprite at 100 px per unit, so 2 by 1 units, placed at (3, 1) before
    /// ScreenLevelSprite runs.
    /// </summary>
    static ScreenLevelSprite Level(ScreenLevelSprite._positions at)
    {
        var go = Make("Level " + at, typeof(SpriteRenderer));
        go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(Tex(200, 100), new Rect(0, 0, 200, 100), Vector2.zero, 100);
        go.transform.position = new Vector3(3, 1, 0);
        var level = go.AddComponent<ScreenLevelSprite>();
        level._position = at;
        level.scaleCenter = 2.5f;
        return level;
    }

    static GUITexture Bar(int width, int height)
    {
        var bar = Make("Bar", typeof(GUITexture), typeof(AdjustScalePosition)).GetComponent<GUITexture>();
        bar.texture = Tex(width, height);
        return bar;
    }

    [Fact]
    public void ScreenFitting_EachScriptFitsTheCameraView()
    {
        MainCamera();
        var plane = Mesh("Plane", Vector3.zero).AddComponent<FormatScreen>();
        var quad = Mesh("Quad", Vector3.zero).AddComponent<FormatScreen>();
        var cube = Mesh("Cube", Vector3.zero).AddComponent<FormatScreen>();
        var story = Mesh("Quad", new Vector3(10, 2, 0)).AddComponent<PlaneStory>();
        var screen = Add<ResizeToScreen>("Screen");
        ScreenLevelSprite left = Level(ScreenLevelSprite._positions.left), right = Level(ScreenLevelSprite._positions.right), centre = Level(ScreenLevelSprite._positions.center);
        GUITexture wide = Bar(400, 100), square = Bar(100, 100), tall = Bar(100, 200);
        Host.Frame();
        Near(new Vector3(1.3333f, 1, 0.75f), plane.transform.localScale);
        Near(new Vector3(13.333f, 7.5f, 1), quad.transform.localScale);
        Assert.Equal(Vector3.one, cube.transform.localScale);
        Near(new Vector3(16, 10, 1), story.transform.localScale);
        Near(new Vector3(5 + 8.8889f * 1.25f, 2, 0), story.transform.position);
        Near(new Vector3(1.7778f, 1, 1), screen.transform.localScale);
        // The numbers fit a view 10 units high at 16:9, half as wide as 8.8889. Left and right
        // sprites go to x ∓8.8889 and the centre one to 0, all keep y 1, and each is scaled to
        // height 10 from its one unit. The centre's x scale is its scaleCenter of 2.5. On the same
        // basis, PlaneStory lands at x 5 + 1.25 × 8.8889 ≈ 16.11, and ResizeToScreen takes the
        // 16:9 ratio as its x scale.
        Near(new Vector3(-8.8889f, 1, 0), left.transform.position);
        Near(new Vector3(2, 10, 1), left.transform.localScale);
        Near(new Vector3(8.8889f, 1, 0), right.transform.position);
        Near(new Vector3(1.7f, 10, 1), right.transform.localScale);
        Near(new Vector3(0, 1, 0), centre.transform.position);
        Near(new Vector3(2.5f, 10, 1), centre.transform.localScale);
        Assert.Equal((1440f, 0f, 384f, 96f), (wide.pixelInset.x, wide.pixelInset.y, wide.pixelInset.width, wide.pixelInset.height));
        Assert.Equal((216f, 216f), (square.pixelInset.width, square.pixelInset.height));
        Assert.Equal((108f, 216f), (tall.pixelInset.width, tall.pixelInset.height));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void VolumeControl_FollowsThePlayersDistanceOnceThereIsOne()
    {
        Add<FindPlayer>("Controls");
        AudioSource sound = Make("Heartbeat", typeof(AudioSource), typeof(VolumeControl)).GetComponent<AudioSource>();
        Host.Frames(2);
        Assert.Equal(1, sound.volume);
        GameObject player = Make("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(3.5f, 0, 0);
        // Volume stays 1 while no player exists. The expected values fit 0.475 − 0.05 × the
        // player's |x|, floored at 0, with y playing no part: 3.5 gives 0.3, −0.5 gives 0.45
        // though the player is 6 units up, and 12 gives 0. A new player at 5.5 gives 0.2 within
        // two frames of the old one being destroyed.
        Host.Frame();
        Near(0.3f, sound.volume);
        player.transform.position = new Vector3(-0.5f, 6, 0);
        Host.Frame();
        Near(0.45f, sound.volume);
        player.transform.position = new Vector3(12, 0, 0);
        Host.Frame();
        Assert.Equal(0, sound.volume);
        Object.Destroy(player);
        GameObject next = Make("Player");
        next.tag = "Player";
        next.transform.position = new Vector3(5.5f, 0, 0);
        Host.Frames(2);
        Near(0.2f, sound.volume);
    }

    [Fact]
    public void ControlAudioSound_PausesResumesAndResetsTheTaggedSounds()
    {
        AudioSource Sound(string name)
        {
            var s = Make(name, typeof(AudioSource));
            s.tag = "AudioSound";
            return s.GetComponent<AudioSource>();
        }
        AudioSource music = Sound("Music"), wind = Sound("Wind");
        music.Play();
        var audios = Add<ControlAudioSound>("Audios");
        // A resume with nothing paused changes no play count. PauseSounds stops music and
        // ResumeSounds plays it again, while wind, never playing, is never started.
        // Teleport.PlayAudio between a pause and a resume leaves music stopped with its play count
        // at 2.
        Host.Frame();
        audios.ResumeSounds();
        Assert.Equal((1, 0), (music.playCount, wind.playCount));
        audios.PauseSounds();
        Assert.False(music.isPlaying);
        audios.ResumeSounds();
        Assert.True(music.isPlaying);
        Assert.Equal((2, 0), (music.playCount, wind.playCount));
        audios.PauseSounds();
        Add<Teleport>("Teleport").PlayAudio();
        audios.ResumeSounds();
        Assert.False(music.isPlaying);
        Assert.Equal(2, music.playCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BitSoundsEvents_PlaysClipsAndFatherVoiceAndFadesOnRequest()
    {
        AudioSource father = Make("FatherVoice", typeof(AudioSource)).GetComponent<AudioSource>();
        var bits = Add<BitSoundsEvents>("finalScene", b => b._sounds = new[] { new AudioClip { name = "beat" }, new AudioClip { name = "flat" } });
        AudioSource source = bits.gameObject.AddComponent<AudioSource>();
        Host.Frames(10);
        // PlayAudio(1) plays the second clip as a one-shot, and PlayAudioFather starts the
        // FatherVoice object's source. Reducing for 200 frames takes the volume to about 0.367,
        // and turning the reduction off does not raise it again.
        bits.PlayAudio(1);
        bits.PlayAudioFather();
        Assert.Equal("flat", Assert.Single(source.oneShots).name);
        Assert.True(father.isPlaying);
        Assert.Equal(1, source.volume);
        bits.SetReduceVolume(true);
        Host.Frames(200);
        Near(0.367f, source.volume);
        bits.SetReduceVolume(false);
        Host.Frames(10);
        Near(0.367f, source.volume);
    }

    [Fact]
    public void FBScript_InitsOnceAndLogsEachRefusedAnswer()
    {
        const string refused = "Error - Check log for details Error Response:\nSign-in is not available here (stand-in)";
        var share = Add<FBScript>("Share");
        // The first frame logs one not-logged-in line. The three calls below then add four more,
        // refusals and a second not-logged-in line, and leave timeScale at 1.
        Host.Frame();
        Assert.Equal(new[] { "FB is not logged in" }, Host.Logs);
        Add<FBScript>("Share (next scene)");
        Assert.Single(Host.Logs);
        share.FBLogin();
        share.FBSharingLink();
        share.FBFeedingShare();
        Assert.Equal(new[] { "FB is not logged in", refused, refused, "FB is not logged in", refused }, Host.Logs);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void UIRate_OpensTheStorePageAndLeavesTheGameAsItIs()
    {
        var rate = Add<UIRate>("Rate");
        Host.Frame();
        Time.timeScale = 0;
        // OnTouch opens a single store address while the game is paused; timeScale stays 0 and no
        // scene loads.
        rate.OnTouch();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.platformgame", Assert.Single(Host.Urls));
        Assert.Equal(0, Time.timeScale);
        Host.Frame();
        Assert.Equal("", Host.SceneName);
    }

    [Fact]
    public void AdMobScript_BannerStartsHiddenAndShowsAndHidesOnRequest()
    {
        MainCamera().AddComponent<AdMobScript>()._adUnitId = "ca-app-pub-test";
        Assert.Null(GoogleMobileAds.Api.BannerView.Last);
        // The banner is made on the first frame, not by AddComponent, and starts hidden.
        // HideBanner twice leaves it hidden, and no call makes a second banner.
        Host.Frame();
        var banner = GoogleMobileAds.Api.BannerView.Last;
        Assert.False(banner.IsShown);
        var ads = Camera.main.GetComponent<AdMobScript>();
        ads.ShowBanner();
        Assert.True(banner.IsShown);
        ads.HideBanner();
        ads.HideBanner();
        Assert.False(banner.IsShown);
        Assert.Same(banner, GoogleMobileAds.Api.BannerView.Last);
    }
}
