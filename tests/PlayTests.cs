/*
 * Plays short game scenarios in a built test level and checks positions, velocities, PlayerPrefs
 * values and which renderers and colliders are on. Level builds the player template, a Teleport
 * that spawns it, the ground, checkpoints and a camera carrying FindPlayer, AdMobScript and
 * GameManager. Light adds an ECG light over a "mapa" ground. The static properties read
 * FindPlayer._currentPlayer, so they work only once the Teleport has spawned the player; tests run
 * a couple of frames before using them. Triggers and collisions are fired with SendMessage instead
 * of physics contact, and time moves through Host.Frames and Host.Seconds.
 */
using System;
using GoogleMobileAds.Api;
using StandIn;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    // Statics outlive a scene, as in Unity; a fresh program starts with them clear.
    public PlayTests()
    {
        // Only these statics are reset here. PlayerController._bubble, _gravityReverse,
        // DestroyPlayer._noDestroyPlayer and the switch turn flags are set and cleared inside the
        // tests that use them.
        FindPlayer._currentPlayer = null;
        PowerPlayerSpeed._speedPowerCheck = PowerJump._jumpPowerCheck = PowerDown._lightSpeedCheck = false;
        SwitchShield._shieldWarning = SwitchBubble._bubbleWarning = false;
    }

    /// <summary>
    /// Null until the Teleport has spawned the player.
    /// </summary>
    static GameObject Player => FindPlayer._currentPlayer;
    static Collider2D PlayerCol => Player.GetComponent<BoxCollider2D>();
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
    static FindPlayer Buttons => Camera.main.GetComponent<FindPlayer>();
    static Collider2D Ground => GameObject.Find("Ground").GetComponent<Collider2D>();
    static float Pref(string key) => PlayerPrefs.GetFloat(key);
    /// <summary>
    /// Reads the "_TintColor" property of the ray's material, whose alpha is used to check fading.
    /// </summary>
    static Color Tint(RayCast2d1 ray) => ray.GetComponent<Renderer>().material.GetColor("_TintColor");
    static PlayerController Pc => Player.GetComponent<PlayerController>();
    static Vector3 Scale => Player.transform.localScale;
    static Vector3 Pos => Player.transform.position;
    static bool Shown(Component c) => c.GetComponent<Renderer>().enabled;
    static bool Solid(Component c) => c.GetComponent<Collider2D>().enabled;
    static Animator Anim => Player.GetComponent<Animator>();
    static Vector3 CamPos => Camera.main.transform.position;
    /// <summary>
    /// Front and Back find the clones made from the LuzDelantera and LuzTrasera prefabs that Light
    /// assigns.
    /// </summary>
    static GameObject Front => GameObject.Find("LuzDelantera(Clone)");
    static GameObject Back => GameObject.Find("LuzTrasera(Clone)");
    /// <summary>
    /// The x distance between the first two line points, which is the spacing of the light's
    /// points; it is 1 with distanteBetweenPointsDefault 1.
    /// </summary>
    static float Gap(LineRenderer line) => line.GetPosition(1).x - line.GetPosition(0).x;

    static Transform At(string name, float x, float y, Transform parent = null)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, y, 0);
        t.parent = parent;
        return t;
    }

    /// <summary>
    /// A collider w wide and 1 high, centred at (x, y) on the named layer. The ground at x 0 is 400
    /// wide and its top is at y 0.5.
    /// </summary>
    static GameObject Box(string name, string layer, float x, float w, float y = 0)
    {
        GameObject go = Make(name, typeof(BoxCollider2D));
        go.layer = LayerMask.NameToLayer(layer);
        go.transform.position = new Vector3(x, y, 0);
        go.GetComponent<BoxCollider2D>().size = new Vector2(w, 1);
        return go;
    }

    // Camera with FindPlayer, AdMobScript and GameManager; a Teleport at 0 spawning the player prefab
    // onto the ground (at y 1); checkpoints at the given x (y 0).
    static GameManager Level(params float[] checks)
    {
        GameObject p = Make("Player", typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D), typeof(CircleCollider2D));
        p.tag = "Player";
        var pc = p.AddComponent<PlayerController>();
        // Probes under the player: the ground check and both corners sit 1.5 below its centre, and
        // the wall check 1 ahead of it.
        pc.groundChecks = new[] { At("groundCheck", 0, -1.5f, p.transform) };
        pc.wallCheck = At("wallCheck", 1, 0, p.transform);
        pc.leftAngle = At("leftAngle", -0.5f, -1.5f, p.transform);
        pc.rightAngle = At("rightAngle", 0.5f, -1.5f, p.transform);
        var tele = Add<Teleport>("Teleport", t => t._player = Host.Prefab(p));
        Box("Ground", "Ground", 0, 400);
        GameObject cam = MainCamera();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<FindPlayer>();
        cam.AddComponent<AdMobScript>();
        var gm = cam.AddComponent<GameManager>();
        // The default light speed of 5 shows up later as the "lightSpeedDefault" pref and as the
        // speed a light returns to.
        gm.lightSpeedDefault = 5;
        gm.distanteBetweenPointsDefault = 1;
        gm._teleport = tele;
        // One empty checkpoint object for each x given, in the same order.
        gm._checkPoints = Array.ConvertAll(checks, x => At("Check", x, 0).gameObject);
        return gm;
    }

    // An ECG light at (x, 5) over a "mapa" ground from mapLeft to mapRight (top at y 0.5).
    static RayCast2d1 Light(float x, float mapLeft = -50, float mapRight = 50)
    {
        // The map is centred on the midpoint of its two edges. For −20 to 7.5 that is a box at
        // −6.25, 27.5 wide.
        Box("Map", "mapa", (mapLeft + mapRight) / 2, mapRight - mapLeft);
        GameObject root = Make("Light", typeof(CreateLight), typeof(DestroyLightDistance), typeof(DestroyLigth));
        root.tag = "Luz";
        root.transform.position = new Vector3(x, 5, 0);
        root.GetComponent<CreateLight>().lighting = root;
        var ray = Make("Ray", typeof(LineRenderer), typeof(RayCast2d1)).GetComponent<RayCast2d1>();
        ray.polygon = Make("Band", typeof(PolygonCollider2D), typeof(PolygonPlayerCollision));
        ray.lightMesh = Make("Mesh");
        foreach (GameObject part in new[] { ray.gameObject, ray.polygon, ray.lightMesh }) part.transform.SetParent(root.transform, false);
        ray.front = ray.back = true;
        ray.LuzDelantera = Host.Prefab(Make("LuzDelantera", typeof(SpriteRenderer), typeof(BoxCollider2D)));
        ray.LuzTrasera = Host.Prefab(Make("LuzTrasera", typeof(ParticleSystem), typeof(Renderer)));
        ray.numberOfPoints = 20;
        // A length of −10 with 20 points makes the line start 10 units to the left of the light.
        ray.raycastLength = -10;
        // The first colour is the tint the light starts with.
        ray.lightColors = new[] { new Color(1, 0, 0), new Color(0, 1, 0) };
        return ray;
    }

    /// <summary>
    /// A sprite with a box trigger; `set` configures the component before any frame runs.
    /// </summary>
    static T PowerUp<T>(string name, Action<T> set = null) where T : MonoBehaviour
    {
        T c = Make(name, typeof(SpriteRenderer), typeof(BoxCollider2D)).AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// The hazard's death prefab carries a GUITexture and a DeathScreen; tests find its clone as
    /// "Death(Clone)".
    /// </summary>
    static DestroyPlayer Hazard(string name) =>
        Add<DestroyPlayer>(name, d => d._deathAnimation = Host.Prefab(Make("Death", typeof(GUITexture), typeof(DeathScreen))));

    [Fact]
    public void PlayerControl_ButtonsMoveFaceAndJump()
    {
        Level();
        var jump = Add<GUITexture>("Jump", g => g.pixelInset = new Rect(0, 0, 100, 100));
        var touch = jump.gameObject.AddComponent<TouchJump>();
        touch._normalButton = jump.texture = Tex(1, 1);
        touch._pressedButton = Tex(2, 2);
        // Two frames let the Teleport spawn the player before the buttons are used.
        Host.Frames(2);
        Buttons.OnTouchMoveHor(-1);
        Host.Frames(5);
        // Five frames of left input move the player from 0 to −1, 0.2 per frame, and flip the
        // scale to face left.
        Assert.Equal(-1f, Pos.x, 3);
        Assert.True(Scale.x < 0);
        Assert.Equal(1f, Anim.GetFloat("Speed"));
        Buttons.OnTouchMoveHor(1);
        Host.Frames(5);
        Assert.Equal(0f, Pos.x, 3);
        Assert.True(Scale.x > 0);
        Buttons.OnTouchMoveHor(0);
        // A tap off the jump button's 0–100 inset does not jump.
        Tap(500, 500);
        Assert.Equal(0f, Body.velocity.y);
        Host.Touch(Host.Finger(50, 50, TouchPhase.Began));
        Host.Frame();
        // A touch on the button gives an upward velocity of 13 and swaps in the pressed texture.
        Assert.Equal(13f, Body.velocity.y);
        Assert.Same(touch._pressedButton, jump.texture);
        Assert.True(Anim.GetBool("Ground"));
        Host.Touch(Host.Finger(50, 50, TouchPhase.Ended));
        Host.Frame();
        Assert.Same(touch._normalButton, jump.texture);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerController_WallSlideAndWallJump()
    {
        Level();
        // The wall is placed at x 1.2 and y 10, next to where the wall check lands after the
        // player is moved to (0,10).
        Box("Wall", "Wall", 1.2f, 1, 10);
        Host.Frames(2);
        Player.transform.position = new Vector3(0, 10, 0);
        Body.velocity = new Vector2(0, -3);
        Host.Frame();
        // Falling at −3 against the wall is slowed to −1 and sets the Wall animator flag.
        Assert.Equal(-1f, Body.velocity.y);
        Assert.True(Anim.GetBool("Wall"));
        Buttons.OnTouchMoveHor(1);
        // A wall jump while pushing right pushes off away from the wall, giving velocity (−10, 10)
        // and a flip to face left.
        Buttons.OnTouchJump(true);
        Assert.Equal(new Vector2(-10, 10), Body.velocity);
        Assert.True(Scale.x < 0);
        Buttons.OnTouchMoveHor(0);
        Host.Frame();
        // A second jump with no input leaves the velocity at (−10, 10) and the horizontal input at
        // 0.
        Buttons.OnTouchJump(true);
        Assert.Equal(new Vector2(-10, 10), Body.velocity);
        Assert.Equal(0f, Pc._moveHor);
    }

    [Fact]
    public void PlayerController_BubbleGravityFlipAndFinalWalk()
    {
        Level();
        Host.Frames(2);
        Transform t = Player.transform;
        PlayerController._bubble = true;
        Buttons.OnTouchMoveVer(1);
        Host.Frames(5);
        // In a bubble, gravity is 0 and an upward input gives a velocity of 1, so y climbs from 1
        // to 1.3 over five frames.
        Assert.Equal(0f, Body.gravityScale);
        Assert.Equal(1f, Body.velocity.y, 3);
        Assert.Equal(1.3f, t.position.y, 3);
        PlayerController._bubble = false;
        Host.Frame();
        // Leaving the bubble restores gravity and clears the vertical input.
        Assert.True(Body.gravityScale == 1 && Pc._moveVer == 0);
        PlayerController._gravityReverse = true;
        Host.Frame();
        Assert.True(t.localScale.y == -1 && Body.gravityScale == -1);
        PlayerController._gravityReverse = false;
        Host.Frame();
        Assert.True(t.localScale.y == 1 && Body.gravityScale == 1);
        // A gravity flip set while in a bubble still shows up once the bubble ends, as scale y −1
        // and gravity −1.
        PlayerController._bubble = true;
        Host.Frame();
        PlayerController._gravityReverse = true;
        Host.Frame();
        PlayerController._bubble = false;
        Host.Frame();
        Assert.True(t.localScale.y == -1 && Body.gravityScale == -1);
        PlayerController._gravityReverse = false;
        Host.Frame();
        // During the final animation the player walks right to x 0.4 and faces right, even though
        // the input points left.
        Pc.finalAnimation = true;
        Buttons.OnTouchMoveHor(-1);
        Host.Frames(3);
        Assert.Equal(0.4f, t.position.x, 3);
        Assert.True(t.localScale.x > 0);
    }

    [Fact]
    public void RayCast2d1_CastsLineBandAndLightsThenTravels()
    {
        Level();
        // The map runs from −20 to 7.5, so of the 20 points starting at −10 with a spacing of 1,
        // only those at −10 to 7 fit, which gives 18.
        RayCast2d1 ray = Light(0, -20, 7.5f);
        var line = ray.GetComponent<LineRenderer>();
        Host.Frame();
        Assert.Equal(18, line.positionCount);
        Assert.Equal(new Vector3(-10, 0, 1), line.GetPosition(0));
        Assert.Equal(new Vector3(7, 0, 1), line.GetPosition(17));
        // The front light sits at the last point with z 0.5, and the back light at the first
        // point.
        Assert.Equal(new Vector3(7, 0, 0.5f), Front.transform.position);
        Assert.Equal(new Vector3(-10, 0, 1), Back.transform.position);
        Vector2[] band = ray.polygon.GetComponent<PolygonCollider2D>().GetPath(0);
        // The collision band has twice the line's points. It starts at the first point and its
        // last vertex lies 0.5 below the line.
        Assert.Equal(36, band.Length);
        Assert.Equal(new Vector2(-10, 0), band[0]);
        Assert.Equal(new Vector2(-10, -0.5f), band[35]);
        Assert.Equal(new Color(1, 0, 0), Tint(ray));
        Host.Frames(20);
        // After 20 frames the back end has moved forward 2 units and the line has lost two points.
        Assert.Equal(-8f, Back.transform.position.x, 3);
        Assert.Equal(16, line.positionCount);
    }

    [Fact]
    public void RayCast2d1_SpeedAndSizeChanges()
    {
        Level();
        RayCast2d1 ray = Light(0);
        var line = ray.GetComponent<LineRenderer>();
        Host.Frames(2);
        // A speed of 10 moves the first point 0.2 per frame.
        ray.ChangeSpeed(10);
        Host.Frame();
        float x = line.GetPosition(0).x;
        Host.Frame();
        Assert.Equal(x + 0.2f, line.GetPosition(0).x, 3);
        // With UpToDownLightSize false, a size of 0.8 is read and cleared but the spacing stays at
        // 1.
        PlayerPrefs.SetFloat("lightSizeChaged", 0.8f);
        PlayerPrefsX.SetBool("UpToDownLightSize", false);
        Host.Frame();
        Assert.Equal(0f, Pref("lightSizeChaged"));
        Assert.Equal(1f, Gap(line), 3);
        PlayerPrefs.SetFloat("lightSizeChaged", 1.2f);
        // A size of 1.2 is approached gradually: the gap is 1.1 after 50 frames and about 1.2
        // after 110, when the pref is cleared.
        Host.Frames(50);
        Assert.Equal(1.1f, Gap(line), 3);
        Host.Frames(60);
        Assert.Equal(0f, Pref("lightSizeChaged"));
        Assert.InRange(Gap(line), 1.199f, 1.203f);
    }

    [Fact]
    public void RayCast2d1_DissapearLightFadesHidesAndReturns()
    {
        Level();
        RayCast2d1 ray = Light(0);
        var dark = PowerUp<PowerDownDissapearLight>("Dark", p => p.invokeTime = 10);
        var line = ray.GetComponent<LineRenderer>();
        Host.Frames(2);
        // Taking the power-down alone does not fade the light. The fade starts only once the band
        // reports a collision with the player.
        dark.SendMessage("OnTriggerEnter2D", PlayerCol);
        Host.Frames(5);
        Assert.Equal(1f, Tint(ray).a);
        ray.polygon.SendMessage("OnCollisionEnter2D", new Collision2D(PlayerCol));
        // Fifty frames after the collision the alpha is 0.5; fifty-five more frames hide the line,
        // the band collider and both end lights.
        Host.Frames(50);
        Assert.Equal(0.5f, Tint(ray).a, 2);
        Assert.True(line.enabled);
        Host.Frames(55);
        Transform front = Front.transform;
        Assert.False(line.enabled);
        Assert.False(Solid(ray.polygon.transform));
        Assert.False(Shown(front) || Solid(front));
        Assert.False(Shown(Back.transform));
        // Moving the player 5 units past the front light brings the light back at full alpha.
        Player.transform.position = new Vector3(front.position.x + 5, 1, 0);
        Host.Frame();
        Assert.True(line.enabled);
        Assert.True(Shown(front));
        Assert.Equal(1f, Tint(ray).a);
    }

    [Fact]
    public void CreateLight_SpawnsTheNextLightOnce()
    {
        Level();
        RayCast2d1 ray = Light(6);
        // After 100 frames the light at x 6 is still the only "Luz" object.
        Host.Frames(100);
        Assert.Single(GameObject.FindGameObjectsWithTag("Luz"));
        // With the size power-down active and a size of 2, a second light appears at (−6.5,5,0)
        // and its point spacing is also 2.
        PlayerPrefsX.SetBool("lightSizeActivePowerDown", true);
        ray.ChangeLightSize(2);
        Host.Frames(10);
        GameObject next = GameObject.Find("Light(Clone)");
        Assert.Equal(new Vector3(-6.5f, 5, 0), next.transform.position);
        Host.Frames(10);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Luz").Length);
        var line = next.GetComponentInChildren<LineRenderer>();
        Assert.Equal(2f, Gap(line), 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DestroyLightDistance_LightPastRangeGoes()
    {
        Level();
        GameObject root = Light(20).transform.parent.gameObject;
        // With the light at x 20 and the player near 0, the light still exists after 95 frames and
        // is gone, with both end lights, by 110.
        Host.Frames(95);
        GameObject front = Front, back = Back;
        Assert.True(root != null);
        Host.Frames(15);
        // Destroyed Unity objects compare equal to null, so `==` is used here and not Assert.Null.
        Assert.True(root == null && front == null && back == null);
    }

    [Fact]
    public void DestroyLigth_LightOver30FromCameraGoes()
    {
        // GameManager sits on the camera, so this moves the camera to x 20.
        Level().transform.position = new Vector3(20, 0, -10);
        GameObject near = Light(5).transform.parent.gameObject;
        RayCast2d1 far = Light(40);
        // A distance of 100 keeps the player-distance rule from removing the far light, so only
        // the camera distance applies to it.
        far._distanceToDestroy = 100;
        Host.Frames(2);
        Assert.True(near != null && far != null);
        // With the camera at 36, the near light at 5 is 31 away and goes, while the far light at
        // 40 is 4 away and stays.
        Camera.main.transform.position = new Vector3(36, 0, -10);
        Host.Frame();
        Assert.True(near == null && far != null);
        // With the camera at 9, the far light is 31 away and goes.
        Camera.main.transform.position = new Vector3(9, 0, -10);
        Host.Frame();
        Assert.True(far == null);
    }

    [Fact]
    public void DestroyPlayer_DeathScreenBringsPlayerBackAtCheckpoint()
    {
        Level(5);
        DestroyPlayer spikes = Hazard("Spikes");
        GameObject luz = Make("Light");
        luz.tag = "Luz";
        Host.Frames(2);
        // The player at x 6 has passed the checkpoint at 5, which becomes the respawn point.
        Player.transform.position = new Vector3(6, 1, 0);
        Host.Frame();
        PlayerPrefs.SetFloat("lightSpeedChaged", 1);
        PlayerPrefs.SetFloat("lightSpeed", 1);
        // A trigger from the ground does nothing; only the player's collider kills.
        spikes.SendMessage("OnTriggerEnter2D", Ground);
        spikes.SendMessage("OnTriggerEnter2D", PlayerCol);
        Host.Frame();
        Assert.True(Player == null && luz == null);
        Assert.False(PlayerPrefsX.GetBool("PlayerStatus"));
        // Death clears the light-speed change and resets the speed to the default of 5.
        Assert.Equal(0f, Pref("lightSpeedChaged"));
        Assert.Equal(5f, Pref("lightSpeed"));
        var screen = GameObject.Find("Death(Clone)").GetComponent<GUITexture>();
        Assert.True(BannerView.Last.IsShown);
        Host.Seconds(1);
        // One second in, the death screen is partly faded in and the camera has not moved.
        Assert.InRange(screen.color.a, 0.4f, 0.7f);
        Assert.Equal(0f, CamPos.x);
        Host.Seconds(1);
        // By two seconds the camera is at the checkpoint and the player stands 1 above it.
        Assert.Equal(new Vector3(5, 0, -10), CamPos);
        Assert.Equal(new Vector3(5, 1, 0), Pos);
        Assert.True(PlayerPrefsX.GetBool("PlayerStatus"));
        Host.Seconds(3);
        // By five seconds the banner is hidden and the death screen is gone.
        Assert.False(BannerView.Last.IsShown);
        Assert.Null(GameObject.Find("Death(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DestroyPlayer_EnemyArmingShieldAndRespawnAtStart()
    {
        GameManager gm = Level();
        DestroyPlayer enemy = Hazard("Enemy");
        enemy.gameObject.AddComponent<SpriteRenderer>();
        enemy.tag = "Enemy";
        Collider2D front = Make("Front", typeof(BoxCollider2D)).GetComponent<Collider2D>(), tail = Make("Tail", typeof(BoxCollider2D)).GetComponent<Collider2D>();
        front.tag = "LuzDelantera";
        tail.tag = "ColaLuz";
        Host.Frames(2);
        Player.transform.position = new Vector3(3, 1, 0);
        // The enemy stays visible after the front light touches it.
        enemy.SendMessage("OnTriggerEnter2D", PlayerCol);
        enemy.SendMessage("OnTriggerEnter2D", front);
        Assert.True(Shown(enemy));
        // A touch from the light's tail hides the enemy.
        enemy.SendMessage("OnTriggerEnter2D", tail);
        enemy.SendMessage("OnTriggerStay2D", PlayerCol);
        Assert.False(Shown(enemy));
        enemy.SendMessage("OnTriggerEnter2D", front);
        // While _noDestroyPlayer is set, touching the player does not destroy it.
        DestroyPlayer._noDestroyPlayer = true;
        enemy.SendMessage("OnTriggerStay2D", PlayerCol);
        Host.Frame();
        Assert.True(Player != null);
        DestroyPlayer._noDestroyPlayer = false;
        enemy.SendMessage("OnTriggerStay2D", PlayerCol);
        Host.Seconds(3);
        // With no checkpoints, the player respawns at the Teleport (0, 1 above) and the camera
        // returns to x 0.
        Assert.Equal(new Vector3(0, 1, 0), Pos);
        Assert.Equal(new Vector3(0, 0, -10), CamPos);
        // After SetCheckBG(true) there is still exactly one Player-tagged object.
        gm.SetCheckBG(true);
        Host.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Fact]
    public void GameManager_StartsAtSavedCheckpointAndSavesTheNext()
    {
        Level(5, 10, 15);
        // A saved CheckSpawn at x 5 makes the level start there: the camera moves to x 5, the
        // player appears 1 above it and DeadStartX becomes 5.
        PlayerPrefsX.SetVector3("CheckSpawn", new Vector3(5, 0, 0));
        Host.Frames(2);
        Assert.Equal(new Vector3(5, 0, -10), CamPos);
        Assert.Equal(new Vector3(5, 1, 0), Pos);
        Assert.Equal(5f, Pref("DeadStartX"));
        Buttons.OnTouchMoveHor(1);
        // Thirty frames at 0.2 per frame carry the player from 5 to 11, past the checkpoint at 10,
        // which is stored as index 1.
        Host.Frames(30);
        Assert.Equal(new[] { true, true, false }, PlayerPrefsX.GetBoolArray("LevelBool", false, 3));
        Assert.Equal(new Vector3(10, 0, 0), PlayerPrefsX.GetVector3Array("CheckVector", Vector3.zero, 3)[1]);
        Assert.Equal(new Vector3(10, 0, 0), PlayerPrefsX.GetVector3("CheckSpawn"));
        Assert.Equal(1, PlayerPrefs.GetInt("CountCheck"));
    }

    [Fact]
    public void GameManager_NothingSavedStartsAtTeleportThenSavesInOrder()
    {
        // With the Teleport at (−3,2), the player spawns 1 above it at (−3,3), while the camera
        // stays at x 0.
        Level(5, 10)._teleport.transform.position = new Vector3(-3, 2, 0);
        Host.Frames(2);
        Assert.Equal(new Vector3(0, 0, -10), CamPos);
        Assert.Equal(new Vector3(-3, 3, 0), Pos);
        Assert.Equal(-3f, Pref("DeadStartX"));
        Assert.Equal(5f, Pref("lightSpeedDefault"));
        Assert.Equal(1f, Pref("distanteBetweenPointsDefault"));
        // No CheckSpawn is written until a checkpoint is passed.
        Assert.False(PlayerPrefs.HasKey("CheckSpawn"));
        // Jumping to x 12 passes both checkpoints in one frame. Both are stored in order and
        // CountCheck becomes the last index, 1.
        Player.transform.position = new Vector3(12, 1, 0);
        Host.Frame();
        Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("LevelBool", false, 2));
        Assert.Equal(new[] { new Vector3(5, 0, 0), new Vector3(10, 0, 0) }, PlayerPrefsX.GetVector3Array("CheckVector", Vector3.zero, 2));
        Assert.Equal(new Vector3(10, 0, 0), PlayerPrefsX.GetVector3("CheckSpawn"));
        Assert.Equal(1, PlayerPrefs.GetInt("CountCheck"));
    }

    [Fact]
    public void PowerPlayerSpeed_RunsFasterForItsTime()
    {
        Level();
        var speed = PowerUp<PowerPlayerSpeed>("Speed");
        Host.Frames(2);
        // A trigger from the ground neither uses up nor disables the power-up.
        speed.SendMessage("OnTriggerEnter2D", Ground);
        Assert.True(Solid(speed));
        speed.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.False(Shown(speed));
        Host.Seconds(1.1f);
        // The speed pref reads 15 after 1.1 s, and five frames of input then cover 1.5, or 0.3 per
        // frame against the normal 0.2.
        Assert.Equal(15f, Pref("PlayerSpeed"));
        Buttons.OnTouchMoveHor(1);
        Host.Frames(5);
        Assert.Equal(1.5f, Pos.x, 3);
        // About 5 s after pickup the speed is back to 10 and the power-up's collider is on again.
        Host.Seconds(4);
        Assert.Equal(10f, Pref("PlayerSpeed"));
        Assert.True(Solid(speed));
    }

    [Fact]
    public void PowerJump_FirstTimeThroughRealizeEffect()
    {
        Level();
        var jump = PowerUp<PowerJump>("Jump");
        // On a first encounter, touching the power-up does not change the jump pref; RealizeEffect
        // applies the power-up and freezes time.
        PlayerPrefsX.SetBool("FirstTimePowerUpJump", true);
        Host.Frames(2);
        jump.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.Equal(13f, Pref("PlayerJump"));
        jump.RealizeEffect();
        Assert.True(Time.timeScale < 1e-6f);
        Assert.Equal(new Vector2(15, 15), PlayerPrefsX.GetVector2("PlayerJumpWall"));
        // Time stays frozen until somewhere between 2.9 s and 3.1 s.
        Host.Seconds(2.9f);
        Assert.True(Time.timeScale < 1e-6f);
        Host.Seconds(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Buttons.OnTouchJump(true);
        // A jump now reaches 19.5, which is 1.5 times the normal 13.
        Assert.Equal(19.5f, Body.velocity.y);
        Host.Seconds(5.1f);
        Assert.Equal(13f, Pref("PlayerJump"));
        Assert.Equal(new Vector2(10, 10), PlayerPrefsX.GetVector2("PlayerJumpWall"));
        Assert.True(Shown(jump));
    }

    [Fact]
    public void PowerDown_SlowsLightThenGameManagerDefaultReturns()
    {
        Level();
        RayCast2d1 ray = Light(0);
        // A scale of 2 with UpToDown should halve the light's speed.
        var slow = PowerUp<PowerDown>("Slow", p => { p.scale = 2; p.UpToDown = true; p.invokeTime = 2; });
        Host.Frames(2);
        ray.ChangeSpeed(4);
        Host.Frame();
        slow.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.False(Shown(slow));
        Host.Seconds(1);
        // One second after pickup, the speed of 4 has dropped to about 2.
        Assert.InRange(ray.speed, 1.95f, 2f);
        // A second pickup while the power-down is active leaves lightSpeedChaged at 0.
        slow.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.Equal(0f, Pref("lightSpeedChaged"));
        Host.Seconds(1.2f);
        Assert.True(Shown(slow));
        // By 2.2 s the power-up is visible again and the speed is recovering.
        Assert.InRange(ray.speed, 2.05f, 4.05f);
        Host.Seconds(1.5f);
        // It settles at 5, GameManager's lightSpeedDefault, and not at the 4 set before the
        // pickup.
        Assert.Equal(5f, ray.speed);
        Assert.False(PlayerPrefsX.GetBool("lightSpeedActivePowerDown"));
    }

    [Fact]
    public void PowerDownDissapearLight_DarkForItsTime()
    {
        Level();
        var dark = PowerUp<PowerDownDissapearLight>("Dark", p => p.invokeTime = 2);
        var audio = Make("AudioPowerDownDissapearLight", typeof(AudioSource)).GetComponent<AudioSource>();
        Host.Frames(2);
        // Touching the ground sets no DissapearLight flag.
        dark.SendMessage("OnTriggerEnter2D", Ground);
        Assert.False(PlayerPrefsX.GetBool("DissapearLight"));
        dark.SendMessage("OnTriggerEnter2D", PlayerCol);
        // Two player triggers in a row play the sound only once.
        dark.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.True(PlayerPrefsX.GetBool("DissapearLight"));
        Assert.False(Shown(dark));
        Assert.Equal(1, audio.playCount);
        Host.Seconds(2.1f);
        Assert.False(PlayerPrefsX.GetBool("DissapearLight"));
        Assert.True(Shown(dark));
    }

    [Fact]
    public void Cannon_LaunchesForASecondAndTurns()
    {
        Level();
        var cannon = Add<Cannon>("Cannon");
        Host.Frames(2);
        Buttons.OnTouchMoveHor(1);
        cannon.SendMessage("OnTriggerEnter2D", PlayerCol);
        Host.Frame();
        // In the first frame after the trigger, the player gets velocity x 1800 and y 9.81 but has
        // not moved yet.
        Assert.Equal(1800f, Body.velocity.x, 0);
        Assert.Equal(9.81f, Body.velocity.y, 3);
        Assert.Equal(0f, Pos.x, 3);
        Host.Seconds(1.1f);
        Assert.Equal(0f, Body.velocity.x);
        Assert.True(Pos.x > 0);
        // After about a second the push ends, the player has moved right and the cannon has turned
        // to 45°.
        Assert.Equal(45f, cannon.transform.eulerAngles.z, 2);
        // With the cannon's first-time flag on, a trigger does not launch the player.
        PlayerPrefsX.SetBool("FirstTimeCannon", true);
        cannon.SendMessage("OnTriggerEnter2D", PlayerCol);
        Host.Frame();
        Assert.Equal(0f, Body.velocity.x);
    }

    [Fact]
    public void Portal_SendsPlayerToExitOrWaitsForRealizeEffect()
    {
        Level();
        var portal = Add<Portal>("Portal", p => p._exitPortal = At("Exit", 30, 1).gameObject);
        Host.Frames(2);
        portal.SendMessage("OnTriggerEnter2D", Ground);
        // A trigger from the ground leaves the ground where it was.
        Assert.Equal(new Vector3(0, 0, 0), Ground.transform.position);
        portal.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.Equal(new Vector3(30, 1, 0), Pos);
        Player.transform.position = new Vector3(0, 1, 0);
        // With the first-time flag on, the player waits until RealizeEffect, which sends them to
        // the exit and freezes time for about 3 s.
        PlayerPrefsX.SetBool("FirstTimePortal", true);
        portal.SendMessage("OnTriggerEnter2D", PlayerCol);
        Assert.Equal(new Vector3(0, 1, 0), Pos);
        portal.RealizeEffect();
        Assert.Equal(new Vector3(30, 1, 0), Pos);
        Assert.True(Time.timeScale < 1e-6f);
        Host.Seconds(3.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SwitchShieldAndSwitchBubble_ShowWhileFlagsOn()
    {
        Level();
        Renderer shield = Make("Shield", typeof(SpriteRenderer), typeof(SwitchShield)).GetComponent<Renderer>();
        Transform bubble = Make("Bubble", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(SwitchBubble)).transform;
        // Flags set before the first two frames leave the shield and bubble off.
        SwitchShield._shieldTurn = SwitchBubble._bubbleTurn = true;
        Host.Frames(2);
        Assert.False(shield.enabled || Shown(bubble) || Solid(bubble));
        // Set again after those frames, the flags show the shield and make the bubble both visible
        // and solid.
        SwitchShield._shieldTurn = SwitchBubble._bubbleTurn = true;
        Host.Frame();
        Assert.True(shield.enabled && Shown(bubble) && Solid(bubble));
        // A warning hides both for one frame, while the bubble keeps its collider; the shield
        // comes back on the next frame.
        SwitchShield._shieldWarning = SwitchBubble._bubbleWarning = true;
        Host.Frame();
        Assert.False(shield.enabled || Shown(bubble));
        Assert.True(Solid(bubble));
        Host.Frame();
        Assert.True(shield.enabled);
        // Turning the flags off hides the shield and disables the bubble's collider.
        SwitchShield._shieldTurn = SwitchBubble._bubbleTurn = false;
        Host.Frame();
        Assert.False(shield.enabled || Solid(bubble));
    }
}
