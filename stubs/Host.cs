// Stand-in host: plays the part of the Unity engine for the game's scripts under .NET. A caller
// (the example, the tests) lays out objects as a scene would, registers what each scene name lays
// out, sets touches and keys, and runs frames on a 1920x1080 screen. Not Unity: no rendering, no physics
// simulation, no asset loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public readonly struct DrawnLabel
    {
        public readonly string text;
        public readonly Rect rect;
        public readonly Color color;
        public DrawnLabel(string text, Rect rect, Color color) { this.text = text; this.rect = rect; this.color = color; }
    }

    public static class Host
    {
        /// <summary>Length of one frame in unscaled seconds.</summary>
        public static float FrameLength = 0.02f;
        public static int FrameCount { get; private set; }
        public static string SceneName { get; private set; } = "";
        /// <summary>What GUI.Label drew in the last frame.</summary>
        public static readonly List<DrawnLabel> Labels = new List<DrawnLabel>();
        public static readonly List<string> Urls = new List<string>();
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Exceptions thrown by scripts; like Unity, the host logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static string sceneToLoad;
        static AsyncOperation loading;
        static bool laying = true;
        static double fixedTime;
        internal static Touch[] touches = new Touch[0];
        internal static bool key;
        internal const int screenWidth = 1920, screenHeight = 1080;

        class Invocation { public MonoBehaviour target; public string method; public double due; public float repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public Coroutine handle; public int frame; public double time; public Coroutine inner; }

        /// <summary>Empties the scene, the stores and the clock, as at the start of the program.</summary>
        public static void Reset()
        {
            // What scripts still hold from before (in static fields) is gone, as at a new start.
            foreach (GameObject go in objects)
                foreach (Component c in go.components) go.destroyed = c.destroyed = true;
            objects.Clear(); scenes.Clear(); toDestroy.Clear(); invokes.Clear(); routines.Clear();
            Labels.Clear(); Urls.Clear(); Logs.Clear(); Errors.Clear();
            sceneToLoad = null; loading = null; laying = true; fixedTime = 0;
            FrameCount = 0; SceneName = "";
            touches = new Touch[0]; key = false;
            Time.timeAsDouble = 0; Time.deltaTime = 0; Time.realtimeSinceStartup = 0; Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            GUI.skin = new GUISkin(); GUI.color = Color.white;
            GoogleMobileAds.Api.BannerView.Last = null;
            Facebook.Unity.FB.Reset();
        }

        /// <summary>Says what a scene lays out, for SceneManager to load by name.</summary>
        public static void Register(string sceneName, Action layout) => scenes[sceneName] = layout;

        /// <summary>Starts the game in a registered scene, as the engine does with its first scene.</summary>
        public static void Load(string sceneName)
        {
            sceneToLoad = sceneName;
            SwitchScene();
        }

        /// <summary>Keeps an object out of the scene, as a prefab that Instantiate copies into it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>The touches of the next frame.</summary>
        public static void Touch(params Touch[] frameTouches) => touches = frameTouches;

        public static Touch Finger(float x, float y, TouchPhase phase, int fingerId = 0)
            => new Touch { position = new Vector2(x, y), phase = phase, fingerId = fingerId };

        /// <summary>Whether a key is down in the next frame.</summary>
        public static void Key(bool down) => key = down;

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static List<GameObject> Scene() => objects.FindAll(go => !go.destroyed && !go.inPrefab && go.activeInHierarchy);

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / FrameLength - 1e-4));

        /// <summary>One frame: Awake and Start where due, FixedUpdate, Update, invokes, coroutines,
        /// OnGUI, then destroys and scene loads.</summary>
        public static void Frame()
        {
            EndLaying();
            FrameCount++;
            // Every frame lasts FrameLength scaled by timeScale, and realtimeSinceStartup grows by
            // FrameLength, where Unity measures the real time each frame took.
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;
            Time.realtimeSinceStartup += FrameLength;

            foreach (MonoBehaviour mb in Live())
                if (mb.awoken && !mb.started)
                {
                    mb.started = true;
                    if (Run(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine);
                }

            float frameDelta = Time.deltaTime;
            fixedTime += frameDelta;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6 && frameDelta > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "FixedUpdate", null);
            }
            Time.deltaTime = frameDelta;

            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "Update", null);

            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.timeAsDouble + 1e-9 || !invokes.Contains(inv)) continue;
                if (inv.repeat < 0) invokes.Remove(inv); else inv.due += inv.repeat;
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (!Call(inv.target, inv.method, null))
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }

            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
                if (FrameCount < r.frame || Time.timeAsDouble + 1e-9 < r.time || (r.inner != null && !r.inner.done)) continue;
                Step(r);
            }

            Labels.Clear();
            // OnGUI runs once per frame with one event, KeyDown or Repaint; Unity calls it several
            // times a frame, for layout, repaint and each input event.
            Event.current = new Event { type = key ? EventType.KeyDown : EventType.Repaint };
            foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "OnGUI", null);

            DestroyQueued();
            if (loading != null && !loading.isDone)
            {
                if (loading.progress < 0.9f) loading.progress = 0.9f;
                else SwitchScene();
            }
            else if (sceneToLoad != null) SwitchScene();
            touches = new Touch[0];
            key = false;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in Scene())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && go.activeInHierarchy) yield return mb;
        }

        static void EndLaying()
        {
            if (!laying) return;
            laying = false;
            foreach (GameObject go in objects.ToArray()) Wake(go);
        }

        internal static void Add(GameObject go) => objects.Add(go);

        internal static Component Attach(GameObject go, Type type)
        {
            bool ui = type == typeof(RectTransform) || typeof(UnityEngine.UI.Graphic).IsAssignableFrom(type);
            if (ui && !(go.transform is RectTransform))
            {
                Transform old = go.transform;
                var rect = new RectTransform { gameObject = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
                Transform parent = old.parent;
                old.SetParent(null, false);
                rect.SetParent(parent, false);
                foreach (Transform child in old.children.ToArray()) child.SetParent(rect, false);
                go.components[go.components.IndexOf(old)] = rect;
                go.transform = rect;
            }
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        /// <summary>Awake for every component not yet awake on the object and its children, once the
        /// object is active and in the scene.</summary>
        internal static void Wake(GameObject go)
        {
            if (laying || go.destroyed || go.inPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (!c.awoken && !c.destroyed)
                {
                    c.awoken = true;
                    // Only Awake is sent here; no OnEnable follows it, as Unity would send to an
                    // enabled script.
                    if (c is MonoBehaviour mb) Call(mb, "Awake", null);
                }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) return m;
            return null;
        }

        /// <summary>Calls a method by name, as Unity sends its messages; false where there is none.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            Invoke(target, m, value);
            return true;
        }

        internal static object Run(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            return m == null ? null : Invoke(target, m, value);
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, handle = new Coroutine() };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Errors.Add(e); Console.Error.WriteLine(e); more = false; }
            if (!more) { Finish(r); return; }
            object wait = r.body.Current;
            r.frame = FrameCount + 1;
            // Any other yielded value, such as Unity's WaitForFixedUpdate, resumes the routine on
            // the next frame after Update, not at the point in the frame Unity gives it.
            r.time = wait is WaitForSeconds w ? Time.timeAsDouble + w.seconds : 0;
            r.inner = wait as Coroutine;
        }

        static void Finish(Routine r)
        {
            r.handle.done = true;
            routines.Remove(r);
        }

        internal static void Invoke(MonoBehaviour target, string method, float time, float repeat)
            => invokes.Add(new Invocation { target = target, method = method, due = Time.timeAsDouble + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method)
            => invokes.RemoveAll(i => i.target == target && i.method == method);

        internal static void QueueDestroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        static void DestroyQueued()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c && !c.destroyed) DestroyComponent(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            // No OnDisable is sent before OnDestroy here, as Unity does for an enabled script.
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
            if (!(c is Transform)) c.gameObject.components.Remove(c);
            invokes.RemoveAll(i => i.target == c);
        }

        internal static void LoadScene(string sceneName, AsyncOperation operation)
        {
            sceneToLoad = sceneName;
            loading = operation;
        }

        static void SwitchScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyTree(go);
            DestroyQueued();
            objects.Clear(); invokes.Clear(); routines.Clear();
            SceneName = sceneToLoad;
            sceneToLoad = null;
            if (loading != null) { loading.progress = 1; loading.isDone = true; loading = null; }
            laying = true;
            // A name with no layout gives an empty scene here, whereas Unity refuses to load a
            // scene it does not know and logs an error.
            if (scenes.TryGetValue(SceneName, out Action layout)) layout();
            EndLaying();
        }

        /// <summary>Instantiate: a copy of the object, its children and components, whose
        /// references to the original's own objects point to the copy's.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf) copy.SetActive(false);
            map[original] = copy;
            foreach (Component c in original.components)
                map[c] = c is Transform ? copy.transform : Attach(copy, c.GetType());
            Transform from = original.transform, to = copy.transform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            if (from is RectTransform rf && to is RectTransform rt) rt.sizeDelta = rf.sizeDelta;
            foreach (Transform child in from.children)
                CloneTree(child.gameObject, map).transform.SetParent(to, false);
            return copy;
        }

        // Scripts keep their public fields, as Unity serializes them; the stand-in's own components
        // keep all their state.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool script = from is MonoBehaviour;
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (!script || f.IsPublic))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out Object copy): return copy;
                case Material m: return new Material(m);
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                // Lists and dictionaries are copied without remapping their items, so they still
                // point at the original's objects, whereas Unity remaps references in a serialized
                // list as in an array.
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(item);
                    return newList;
                case IDictionary dict:
                    var newDict = (IDictionary)Activator.CreateInstance(dict.GetType());
                    foreach (DictionaryEntry e in dict) newDict[e.Key] = e.Value;
                    return newDict;
                default: return value;
            }
        }
    }
}
