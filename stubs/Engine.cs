// Stand-in for Unity's engine services (UnityEngine): time, input, screen, camera, preferences,
// GUI, looks and sound, with only the members that the game's scripts call. Nothing is drawn or
// heard: what the scripts ask for is kept for the caller to read. Not Unity's code.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        // Kept in double, as Unity keeps it, so that a near-zero timeScale still moves it on.
        internal static double timeAsDouble;
        public static float time => (float)timeAsDouble;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches => (Touch[])Host.touches.Clone();
        public static int touchCount => Host.touches.Length;
        public static Touch GetTouch(int index) => Host.touches[index];
        public static bool anyKey => Host.key;
    }

    public enum EventType { KeyDown, Repaint }

    public class Event
    {
        public static Event current { get; internal set; } = new Event();
        public EventType type { get; internal set; } = EventType.Repaint;
    }

    public static class Screen
    {
        public static int width => Host.screenWidth;
        public static int height => Host.screenHeight;
    }

    public static class Application
    {
        /// <summary>
        /// The address is only recorded and printed here, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.Urls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Logs.Add(message?.ToString());
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Host.Logs.Add("Error: " + message);
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run; Unity's PlayerPrefs are written to disk
        /// and outlast the program.
        /// </summary>
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => store.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => store[key] = value;
        public static void SetFloat(string key, float value) => store[key] = value;
        public static void SetString(string key, string value) => store[key] = value;
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteAll() => store.Clear();
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Wall", "mapa", "Player" };

        public static int NameToLayer(string layerName)
        {
            // A name not in the table is added and gets the next index here, where Unity's
            // NameToLayer gives -1 for a layer that is not defined.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public bool orthographic { get; set; } = true;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Scene())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }

        public Material(Material source)
        {
            foreach (var t in source.textures) textures[t.Key] = t.Value;
            foreach (var c in source.colors) colors[c.Key] = c.Value;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>
        /// Texture and pivot are ignored: the bounds get only their size, centred at zero, whereas
        /// in Unity the pivot shifts the centre.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
            => new Sprite { bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public float startWidth { get; private set; }
        public float endWidth { get; private set; }
        public int positionCount => positions.Count;

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

        public void SetVertexCount(int count)
        {
            while (positions.Count < count) positions.Add(Vector3.zero);
            positions.RemoveRange(count, positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        bool emissionEnabled = true;

        public EmissionModule emission => new EmissionModule(this);

        // A module writes through to its system, as in Unity.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        Color _color = Color.white;
        // Unity keeps a TextMesh's colour as Color32: each channel clamped to 0..1 in steps of 1/255.
        public Color color { get => _color; set => _color = new Color(Byte(value.r), Byte(value.g), Byte(value.b), Byte(value.a)); }
        static float Byte(float v) => (float)Math.Round(Math.Clamp(v, 0f, 1f) * 255) / 255f;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset { get; set; }
        /// <summary>
        /// Gives pixelInset as it is; Unity also places the rectangle by the transform's position
        /// and scale on the screen.
        /// </summary>
        public Rect GetScreenRect() => pixelInset;
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle window { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text) => Host.Labels.Add(new DrawnLabel(text, position, color));
        /// <summary>
        /// The style is ignored here, unlike Unity, which draws the label with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in record: how often Play was called, and the clips played once.</summary>
        public int playCount { get; private set; }
        public List<AudioClip> oneShots { get; private set; } = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true after Play until Pause or Stop; in Unity it turns false when the
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; playCount++; }
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
