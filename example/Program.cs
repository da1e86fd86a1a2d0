// Plays the engine's part for the play scene "Game": lays it out as its scene file would, runs
// frames and plays as a player would, and prints what the game's scripts did. No game logic here.
using System;
using StandIn;
using UnityEngine;

static class Program
{
    /// <summary>
    /// The hazard made by LayOutGame, kept so that Main can wait for the player to pass its x and
    /// then send it the trigger.
    /// </summary>
    static GameObject hazard;

    static void Main()
    {
        // Registering first lets Load find the layout; Load clears the scene, runs LayOutGame and
        // only then sends Awake to the objects it made.
        Host.Register("Game", LayOutGame);
        Host.Load("Game");
        // On the first frame GameManager's Start sets its spawn flag and its Update, with no
        // CheckSpawn saved yet, calls the teleport's SpawnPlayer at the teleport's own position.
        Host.Frames(3);
        GameObject player = FindPlayer._currentPlayer;
        Console.WriteLine($"Scene {Host.SceneName}: the player was spawned at {player.transform.position}");

        FindPlayer camera = Camera.main.GetComponent<FindPlayer>();
        camera.OnTouchMoveHor(1);
        // At the default frame length of 0.02 s this runs 0.5 / 0.02 = 25 frames.
        Host.Seconds(0.5f);
        Console.WriteLine($"Right press for 0.5 s: the player is at {player.transform.position}, facing {(player.transform.localScale.x > 0 ? "right" : "left")}");

        // The jump button's press makes this same call; no frame runs before the vertical speed is
        // read.
        camera.OnTouchJump(true);
        Console.WriteLine($"Jump from the ground: vertical speed {player.GetComponent<Rigidbody2D>().velocity.y}");

        while (PlayerPrefs.GetInt("CountCheck", -1) < 0) Host.Frame();
        // The loop above runs frames until GameManager saves checkpoint 0 at x 4, which turns
        // CountCheck from the missing-key default -1 to 0; LevelBool is read with length 2, the
        // number of checkpoints.
        Console.WriteLine($"Past the first checkpoint at x {player.transform.position.x:0.00}: saved CheckSpawn {PlayerPrefsX.GetVector3("CheckSpawn")}, CountCheck {PlayerPrefs.GetInt("CountCheck")}, LevelBool {string.Join(",", PlayerPrefsX.GetBoolArray("LevelBool", false, 2))}");

        while (player.transform.position.x < hazard.transform.position.x) Host.Frame();
        // The physics engine sends the hazard's trigger once the player's collider enters it.
        hazard.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
        // This frame lets the scripts react to the trigger, and the host carries out queued
        // destroys at its end, after which a destroyed player tests false.
        Host.Frame();
        // Death(Clone) is the name Instantiate gives a copy of the Death prefab set on the hazard.
        Console.WriteLine($"Hazard at x {hazard.transform.position.x:0.00}: the player is {(player ? "alive" : "dead")}, the death screen is {(GameObject.Find("Death(Clone)") ? "up" : "down")}, the banner is {(GoogleMobileAds.Api.BannerView.Last.IsShown ? "shown" : "hidden")}");

        while (FindPlayer._currentPlayer == false) Host.Frame();
        // The loop above runs frames while no player exists, so this is read once one has been
        // spawned again.
        Console.WriteLine($"After the fade: the camera is at {Camera.main.transform.position}");
        Console.WriteLine($"The player was spawned again at {FindPlayer._currentPlayer.transform.position}");
        // 5 s at 0.02 s a frame is 250 frames.
        Host.Seconds(5);
        Console.WriteLine($"The death screen is {(GameObject.Find("Death(Clone)") ? "up" : "gone")}, the banner is {(GoogleMobileAds.Api.BannerView.Last.IsShown ? "shown" : "hidden")}");
    }

    /// <summary>
    /// Runs while the host is laying out, so no Awake is sent until every object here exists and
    /// its fields are set.
    /// </summary>
    static void LayOutGame()
    {
        var cameraObject = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(AdMobScript), typeof(FindPlayer)) { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(0, 0, -10);
        // Its Awake runs only after layout, so the two defaults set below are the values it writes
        // into PlayerPrefs.
        GameManager game = cameraObject.AddComponent<GameManager>();
        game.lightSpeedDefault = 2;
        game.distanteBetweenPointsDefault = 0.5f;

        // In the stub's layer table Ground is layer 8, and Player below is layer 11.
        var ground = new GameObject("Ground", typeof(BoxCollider2D)) { layer = LayerMask.NameToLayer("Ground") };
        // Centred at x 20, 60 wide and 1 high at y -0.5: it spans x -10 to 50 with its top at y 0.
        ground.transform.position = new Vector3(20, -0.5f, 0);
        ground.GetComponent<BoxCollider2D>().size = new Vector2(60, 1);

        // GameManager saves each checkpoint once the player's x reaches it: here x 4, then x 30.
        game._checkPoints = new[] { Point("CheckPoint1", 4), Point("CheckPoint2", 30) };
        // A new object stands at the origin, so the teleport stays at x 0 until GameManager moves
        // it to a saved CheckSpawn.
        game._teleport = new GameObject("Teleport").AddComponent<Teleport>();
        game._teleport._player = PlayerPrefab();

        // x 8 lies between the two checkpoints, so the first is saved before the player meets the
        // hazard.
        hazard = Point("Hazard", 8);
        hazard.AddComponent<BoxCollider2D>();
        DestroyPlayer destroyPlayer = hazard.AddComponent<DestroyPlayer>();
        // As a prefab it stays out of the scene until a copy is instantiated.
        destroyPlayer._deathAnimation = Host.Prefab(new GameObject("Death", typeof(GUITexture), typeof(DeathScreen)));
    }

    static GameObject PlayerPrefab()
    {
        // Marked as a prefab, it stays out of the scene; only the copies the teleport makes play.
        var player = Host.Prefab(new GameObject("Player", typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D), typeof(CircleCollider2D)) { tag = "Player", layer = LayerMask.NameToLayer("Player") });
        PlayerController controller = player.AddComponent<PlayerController>();
        // In the player's local space the ground checks sit 1.1 below its origin, and the wall
        // check 0.6 to its right.
        controller.groundChecks = new[] { Child(player, "GroundCheck", 0, -1.1f) };
        controller.wallCheck = Child(player, "WallCheck", 0.6f, 0);
        controller.leftAngle = Child(player, "LeftAngle", -0.5f, -1.1f);
        controller.rightAngle = Child(player, "RightAngle", 0.5f, -1.1f);
        return player;
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name);
        // false keeps the local position set next instead of the world position.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child.transform;
    }

    /// <summary>
    /// A bare marker on y 0 whose only use is its x.
    /// </summary>
    static GameObject Point(string name, float x)
    {
        var point = new GameObject(name);
        point.transform.position = new Vector3(x, 0, 0);
        return point;
    }
}
