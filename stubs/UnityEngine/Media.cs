// Stand-in for Unity: sound, particles, animators, pictures, camera, cursor and display as blank
// placeholders that print what a player would see or hear. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        /// <summary>How many times it was started, for the tests: the printing shows a replay each frame once.</summary>
        public int Plays;
        int lastPlayed = -9;

        public void Play() => Sound(clip);
        public void PlayOneShot(AudioClip oneShot) => Sound(oneShot);
        public void Stop() { }

        void Sound(AudioClip played)
        {
            Plays++;
            if (!Engine.Repeated(ref lastPlayed))
                Engine.Print(name, "sound" + (played is null ? "" : " " + played.name));
        }
    }

    public class AudioLowPassFilter : Behaviour { }

    /// <summary>Plays for one second of game time unless stopped.</summary>
    public class ParticleSystem : Component
    {
        float startTime = float.NegativeInfinity;
        bool playing;
        int lastPlayed = -9;
        public bool isPlaying => playing && Time.time < startTime + 1;

        public void Play()
        {
            bool again = Engine.Repeated(ref lastPlayed);
            if (isPlaying) return;
            playing = true;
            startTime = Time.time;
            if (!again) Engine.Print(name, "particles");
        }

        public void Stop() => playing = false;
    }

    /// <summary>
    /// Bools, triggers and states, printed when they change. Events names what a state, bool or trigger
    /// calls when it starts, as a clip's events would: a method of the scripts on the animator's object
    /// or, where none has it, on its parents.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public Dictionary<string, string[]> Events = new Dictionary<string, string[]>();
        string state;

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) == value) return;
            bools[name] = value;
            Engine.Print(this.name, $"{name} = {value.ToString().ToLowerInvariant()}");
            if (value) Fire(name);
        }

        public void SetTrigger(string name)
        {
            Engine.Print(this.name, "trigger " + name);
            Fire(name);
        }

        public void Play(string stateName)
        {
            if (state == stateName) return;
            state = stateName;
            Engine.Print(name, "state " + stateName);
            Fire(stateName);
        }

        void Fire(string key)
        {
            if (!Events.TryGetValue(key, out var methods)) return;
            foreach (var method in methods)
                for (var t = transform; t != null; t = t.parent)
                {
                    var script = t.gameObject.components.OfType<MonoBehaviour>().FirstOrDefault(s => Engine.Method(s.GetType(), method) != null);
                    if (script == null) continue;
                    if (script.enabled && gameObject.activeInHierarchy) Engine.Call(script, method);
                    break;
                }
        }

        internal override void Cloned() { bools = new Dictionary<string, bool>(bools); }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public float pixelsPerUnit = 100;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Light : Behaviour { }

    /// <summary>A UI canvas or panel; the host lists the active ones as what the screen shows.</summary>
    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main =>
            Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Orthographic: the screen's height spans twice the size; z is the depth in front.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float half = orthographicSize, ratio = (float)Screen.width / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (point.x / Screen.width * 2 - 1) * half * ratio,
                c.y + (point.y / Screen.height * 2 - 1) * half, c.z + point.z);
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        static bool shown = true;
        public static Texture2D current;

        public static bool visible
        {
            get => shown;
            set
            {
                if (value != shown) Engine.Print("Cursor", value ? "shown" : "hidden");
                shown = value;
            }
        }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode)
        {
            if (texture != current) Engine.Print("Cursor", "picture " + (texture?.name ?? "default"));
            current = texture;
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>One display with a few modes, 1920x1080 at first.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1280, height = 720, refreshRate = 144 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 144 },
        };
        public static int width = 1920, height = 1080;
        static bool full;

        public static bool fullScreen
        {
            get => full;
            set
            {
                if (value != full) Engine.Print("Screen", value ? "full screen" : "windowed");
                full = value;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Engine.Print("Screen", $"resolution {width}x{height}");
            fullScreen = fullscreen;
        }

        internal static void Reset() { width = 1920; height = 1080; full = false; }
    }
}
