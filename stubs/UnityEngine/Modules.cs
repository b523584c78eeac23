// Stand-in for Unity: the UI, audio mixer, scene loading, post-processing, TextMeshPro and
// Cinemachine parts that the game's scripts call, written for this project. Not the makers' code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value) { foreach (var l in listeners.ToList()) l(value); }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        /// <summary>
        /// Does nothing here; in Unity it makes this control the event system's selected object.
        /// </summary>
        public void Select() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                value = Math.Clamp(value, minValue, maxValue);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (value == on) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        int current;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get => current;
            set
            {
                value = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData { text = t }));
        /// <summary>
        /// Empty here; TextMeshPro's version updates the caption to show the current option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Exposed parameters by name; a change is printed.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public AudioMixer(string name, params string[] parameters)
        {
            this.name = name;
            foreach (var p in parameters) exposed[p] = 0;
        }

        public bool SetFloat(string name, float value)
        {
            if (!exposed.TryGetValue(name, out var old)) return false;
            if (old != value) Engine.Print(this.name, $"{name} = {value:0.##}");
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int doneFrame;
        public bool isDone => Engine.FrameCount > doneFrame;
        /// <summary>
        /// Fixed at 0.9 until the load frame has passed, rather than rising as the load proceeds as
        /// in Unity.
        /// </summary>
        public float progress => isDone ? 1 : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName, 0);

        /// <summary>Loads at the end of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.LoadLater(sceneName, 1);
            return new AsyncOperation { doneFrame = Engine.FrameCount + 1 };
        }
    }
}

namespace UnityEngine.Rendering
{
    public static class DebugUI { }

    namespace VirtualTexturing
    {
        public static class Debugging { }
    }

    public class VolumeComponent { }

    public class ClampedFloatParameter
    {
        public float value;
    }

    public class VolumeProfile
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile profile = new VolumeProfile();
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Vignette : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter();
        public ClampedFloatParameter smoothness = new ClampedFloatParameter();
    }
}

namespace Cinemachine
{
    public class CinemachineBasicMultiChannelPerlin
    {
        internal CinemachineVirtualCamera owner;
        float gain;

        /// <summary>The shake's strength; a shake that starts is printed.</summary>
        public float m_AmplitudeGain
        {
            get => gain;
            set
            {
                if (value != gain && value > 0) Engine.Print(owner.name, $"shake {value:0.##}");
                gain = value;
            }
        }
    }

    /// <summary>The active camera of highest priority is live; a change of live camera is printed.</summary>
    public class CinemachineVirtualCamera : Behaviour
    {
        static CinemachineVirtualCamera live;
        int priority = 10;
        CinemachineBasicMultiChannelPerlin noise;

        public int Priority
        {
            get => priority;
            set
            {
                priority = value;
                // The live camera is chosen again only when some camera's Priority is set, while
                // Cinemachine's brain chooses it every frame; ties go to the first camera in
                // Engine.Objects rather than the most recently activated one.
                var best = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CinemachineVirtualCamera>())
                    .Where(c => c != null).OrderByDescending(c => c.priority).FirstOrDefault();
                if (best != null && !ReferenceEquals(best, live)) Engine.Print(best.name, "camera live");
                live = best;
            }
        }

        /// <summary>
        /// Creates the noise component on the first request, where Cinemachine returns null unless
        /// the camera has one; any other type gives null.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : class =>
            (noise ??= new CinemachineBasicMultiChannelPerlin { owner = this }) as T;
    }
}
