// The host: does the engine's part of loading scenes and feeding the keyboard and mouse.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// With no argument the run starts at Loading_0; commands then come one per line from standard
    /// input.
    /// </summary>
    public static void Main(string[] args) => Run(Console.In, args.Length > 0 ? args[0] : "Loading_0");

    public static void Run(TextReader input, string scene)
    {
        Start(scene);
        Engine.Out.WriteLine(Status());
        // Ends at end of input or once Engine.Quit is set, as Application.Quit does; blank lines
        // run no frames and print nothing.
        for (string line; !Engine.Quit && (line = input.ReadLine()) != null;)
            if (line.Trim().Length > 0) Engine.Out.WriteLine(Command(line));
    }

    public static void Start(string scene)
    {
        // Clears objects, input, saved prefs and time, so each start begins at frame 0 with
        // nothing left from an earlier run.
        Engine.Reset();
        Engine.Builder = Scenes.Build;
        // Set before LoadScene, since the scene builder runs inside it and hands this mixer to
        // scripts.
        Scenes.Mixer = new UnityEngine.Audio.AudioMixer("AudioMixer", "Music_Volume", "SFX_Volume");
        Engine.LoadScene(scene);
    }

    /// <summary>Runs one command of the player's and returns the status line.</summary>
    public static string Command(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Fails with ArgumentException when no object has that name or the object lacks the
        // component; the catch below turns that into a ? reply.
        T On<T>() => GameObject.Find(words[1]) is GameObject go && go.GetComponent<T>() is T c ? c
            : throw new ArgumentException($"no {typeof(T).Name} named {words[1]} on screen");
        try
        {
            switch (words[0])
            {
                case "wait": Frames(Number(1)); break;
                // Input.BeginFrame copies the held keys at the start of each frame, so the extra
                // frame after release is the one where scripts see the key go up; hold Jump 0.5
                // runs 30 frames down, then 1 more.
                case "hold": Input.Hold(words[1], true); Frames(Number(2)); Input.Hold(words[1], false); Frames(0); break;
                case "press": Input.Hold(words[1], true); Frames(0); Input.Hold(words[1], false); Frames(0); break;
                case "click":
                    var button = On<Button>();
                    // The button's listeners run between frames, after the release, and the next
                    // frame both sees Mouse0 go up and runs whatever they changed.
                    Input.Hold("Mouse0", true); Frames(0); Input.Hold("Mouse0", false);
                    button.onClick.Invoke(); Frames(0); break;
                case "slide": On<Slider>().value = Number(2); Frames(0); break;
                case "select": On<TMP_Dropdown>().value = (int)Number(2); Frames(0); break;
                case "toggle": On<Toggle>().isOn = words[2] == "on"; Frames(0); break;
                case "mouse": Input.mousePosition = new Vector3(Number(1), Number(2)); Frames(0); break;
                default: return "commands: wait S, hold NAME S, press NAME, click NAME, slide NAME V, select NAME I, toggle NAME on|off, mouse X Y";
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            // A bad number, a missing word or an unknown name gives the message in place of a
            // status line.
            return "? " + e.Message;
        }
        return Status();
    }

    /// <summary>Runs the frames of so many seconds of real time, one at the least.</summary>
    static void Frames(float seconds)
    {
        // The frame count is seconds divided by 1/60, rounded, and at least 1: 0.5 gives 30 frames
        // and 0 gives 1.
        for (int i = Math.Max(1, (int)Math.Round(seconds / Time.FrameLength)); i > 0 && !Engine.Quit; i--) Engine.Frame();
    }

    public static string Status()
    {
        var screens = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Canvas>() != null).Select(o => o.name);
        var status = $"[{Time.time:0.00}s] {Engine.SceneName} x{Time.timeScale} | {string.Join(", ", screens)}";
        if (GameObject.Find("SEKHEM") is GameObject sekhem && sekhem.GetComponent<PlayerController>() is PlayerController player)
            status += $" | SEKHEM {sekhem.transform.position} speed {player._speed:0} {(player._isAlive ? "alive" : "not alive")}"
                      + $" score {GameObject.Find("TxtScore")?.GetComponent<TextMeshProUGUI>()?.text}";
        return status;
    }
}

/// <summary>Keeps the main camera on its target, as Cinemachine would.</summary>
public class Follow : MonoBehaviour
{
    public Transform _target;
    public Vector3 _offset;

    /// <summary>
    /// The engine sends LateUpdate after Update and coroutines, so the camera uses the target's
    /// position after this frame's movement.
    /// </summary>
    void LateUpdate()
    {
        if (_target != null) transform.position = _target.position + _offset;
    }
}
