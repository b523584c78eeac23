// Stand-in for Unity: the player loop of a plain engine written for this project from what its
// scripts call (scenes, messages, coroutines, time, prefabs, printing). Not Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The loop that Unity runs: the host builds scenes, then calls Frame.</summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static Action<string> Builder;
        public static string SceneName;
        public static bool Quit;
        public static int FrameCount;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static int pendingFrame;
        static float shownTimeScale = 1;
        static bool building;
        internal static bool InFixed;

        public static void Print(string who, string what) => Out.WriteLine($"{Time.time,7:0.00}s {who}: {what}");

        /// <summary>True when something played last frame or this one, so a replay each frame prints once.</summary>
        internal static bool Repeated(ref int frame)
        {
            bool repeated = frame >= FrameCount - 1;
            frame = FrameCount;
            return repeated;
        }

        public static void Reset()
        {
            foreach (var o in Objects.ToList()) o.destroyed = true;
            Objects.Clear(); routines.Clear(); toDestroy.Clear();
            pendingScene = null; Quit = false; shownTimeScale = 1; FrameCount = 0; SceneName = null;
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Cursor.visible = true; Cursor.current = null;
            Physics2D.Reset(); Screen.Reset(); Random.InitState(0);
        }

        internal static void Register(GameObject go) => Objects.Add(go);

        /// <summary>Takes a tree out of the scene: no messages, no physics, not found by name.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var o in go.Tree()) { o.prefab = true; Objects.Remove(o); }
            return go;
        }

        public static void LoadScene(string name)
        {
            foreach (var o in Objects.Where(o => !o.Root.kept).ToList()) Remove(o);
            SceneName = name;
            Print("SceneManager", "scene " + name);
            building = true;
            Builder?.Invoke(name);
            building = false;
            foreach (var o in Objects.ToList()) Awaken(o);
        }

        internal static void LoadLater(string name, int frames) { pendingScene = name; pendingFrame = FrameCount + frames; }

        public static void Frame()
        {
            Input.BeginFrame();
            Time.BeginFrame();
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                InFixed = true;
                Send("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                InFixed = false;
            }
            RunStarts();
            Send("Update");
            foreach (var c in routines.ToList())
                if (c.stopped || c.owner.destroyed) routines.Remove(c);
                else if (c.resumeFrame <= FrameCount && Time.time >= c.until) Advance(c);
            Send("LateUpdate");
            foreach (var o in toDestroy.ToList())
                if (o is GameObject g) Remove(g);
                else if (o is Component c && c.gameObject != null) { c.gameObject.components.Remove(c); c.destroyed = true; }
            toDestroy.Clear();
            if (Time.timeScale != shownTimeScale) Print("Time", $"time scale {shownTimeScale = Time.timeScale}");
            if (pendingScene != null && FrameCount >= pendingFrame)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            FrameCount++;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            Objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        static void RunStarts()
        {
            foreach (var b in Live().Where(b => b.enabled && b.awoken && !b.started).ToList())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static void Send(string message)
        {
            foreach (var b in Live().ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        /// <summary>Sends a message with its argument to every enabled script on an active object.</summary>
        internal static void SendTo(GameObject go, string message, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled && b.awoken) Call(b, message, arg);
        }

        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a script's method by name; an exception is printed, as Unity's console would show it.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = Method(b.GetType(), name);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Print(b.name, $"{e.InnerException.GetType().Name} in {b.GetType().Name}.{name}: {e.InnerException.Message}");
            }
        }

        internal static void Awaken(GameObject go)
        {
            if (building || go.destroyed || go.prefab || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var o in go.Tree().ToList())
                if (active) Awaken(o);
                else routines.RemoveAll(c => c.owner.gameObject == o);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (e == null || owner.destroyed || !owner.gameObject.activeInHierarchy) return null;
            var c = new Coroutine { owner = owner, e = e, name = name };
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (var c in routines.Where(c => c.owner == owner && c.name == name)) c.stopped = true;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.e.MoveNext(); }
            catch (Exception e)
            {
                Print(c.owner.name, $"{e.GetType().Name} in coroutine {c.name}: {e.Message}");
                more = false;
            }
            if (!more) { c.stopped = true; routines.Remove(c); return; }
            c.resumeFrame = FrameCount + 1;
            // Any other yielded value, a nested coroutine included, resumes on the next frame,
            // whereas Unity waits for a nested coroutine to finish.
            c.until = c.e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void Remove(GameObject go)
        {
            go.transform.parent?.children.Remove(go.transform);
            foreach (var o in go.Tree().ToList())
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
                Objects.Remove(o);
            }
        }

        internal static void Keep(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.Root.kept = true;
        }

        /// <summary>Copies a tree into the scene; references inside the tree point at the copies.</summary>
        internal static T Instantiate<T>(T original, Vector3 position) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, null, map);
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            copy.transform.position = position;
            foreach (var o in copy.Tree().ToList()) Awaken(o);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.MemberwiseCopy();
                k.gameObject = go;
                k.Cloned();
                go.components.Add(k);
                map[c] = k;
            }
            foreach (var child in source.transform.children.ToList()) Copy(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    var element = f.FieldType.IsArray ? f.FieldType.GetElementType()
                        : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is IList && element != null && typeof(Object).IsAssignableFrom(element))
                    {
                        var copy = v is Array arr ? (IList)arr.Clone() : (IList)Activator.CreateInstance(f.FieldType, v);
                        for (int i = 0; i < copy.Count; i++)
                            if (copy[i] is Object e && map.TryGetValue(e, out var m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator e;
        internal string name;
        internal int resumeFrame;
        internal float until;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public const float FrameLength = 1f / 60;
        static float frameDelta;
        internal static float fixedTime;
        public static float time { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedUnscaledDeltaTime => 0.02f;
        public static float deltaTime => Engine.InFixed ? fixedDeltaTime : frameDelta;
        public static bool inFixedTimeStep => Engine.InFixed;

        internal static void BeginFrame()
        {
            // Each frame lasts exactly 1/60 s before scaling, whatever time it really took; in
            // Unity, deltaTime follows the real frame time.
            frameDelta = FrameLength * timeScale;
            time += frameDelta;
        }

        internal static void Reset() { time = fixedTime = 0; timeScale = 1; }
    }

    public enum KeyCode { None, A, E, R, Escape, Space }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();
        public static Vector3 mousePosition;

        /// <summary>Set by the host: a button (Jump), a mouse button (Mouse0) or a key (E) held or not.</summary>
        public static void Hold(string name, bool down)
        {
            if (down) held.Add(name); else held.Remove(name);
        }

        internal static void BeginFrame() { before = now; now = new HashSet<string>(held); }
        internal static void Reset() { held.Clear(); now.Clear(); before.Clear(); mousePosition = Vector3.zero; }
        public static bool GetButton(string name) => now.Contains(name);
        public static bool GetMouseButton(int button) => now.Contains("Mouse" + button);
        public static bool GetMouseButtonDown(int button) => now.Contains("Mouse" + button) && !before.Contains("Mouse" + button);
        public static bool GetMouseButtonUp(int button) => !now.Contains("Mouse" + button) && before.Contains("Mouse" + button);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key.ToString()) && !before.Contains(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("Debug", "" + message);
        /// <summary>
        /// Draws nothing, whereas Unity shows the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Prints and sets the flag that the host loop checks, whereas Unity's Application.Quit
            // closes the player.
            Engine.Print("Application", "quit");
            Engine.Quit = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Floats only, held in memory and cleared by Engine.Reset; Unity also stores ints and
        /// strings and keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() => floats.Clear();
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0 here and again by Engine.Reset, so every run draws the same numbers; Unity
        /// starts from a different seed at each launch.
        /// </summary>
        static System.Random random = new System.Random(0);
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }
}
