// Shared helpers for laying out the objects a job's scene needs, through the stand-in's host API.
using System;
using StandIn;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest() => Host.Reset();

    /// <summary>A new object in the scene with the given components, named and tagged.</summary>
    protected static GameObject Make(string name, params Type[] components) => new GameObject(name, components);

    protected static T Add<T>(string name, Action<T> set = null) where T : Component
    {
        T c = new GameObject(name).AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>The main camera, tagged MainCamera, with a Camera and an AudioSource.</summary>
    protected static GameObject MainCamera()
    {
        GameObject cam = Make("Main Camera", typeof(Camera), typeof(AudioSource));
        cam.tag = "MainCamera";
        return cam;
    }

    protected static Texture2D Tex(int width, int height) => new Texture2D(width, height);

    /// <summary>A GUISkin whose button, window and label styles have normal and active textures.</summary>
    protected static GUISkin Skin(int width = 200, int height = 100)
    {
        var skin = new GUISkin();
        foreach (GUIStyle style in new[] { skin.button, skin.window, skin.label })
        {
            style.normal.background = Tex(width, height);
            style.active.background = Tex(width, height);
        }
        return skin;
    }

    protected static void Tap(float x, float y)
    {
        Host.Touch(Host.Finger(x, y, TouchPhase.Began));
        Host.Frame();
        Host.Touch(Host.Finger(x, y, TouchPhase.Ended));
        Host.Frame();
    }

    protected static Vector2 Center(GUITexture texture) => texture.GetScreenRect().center;
}
