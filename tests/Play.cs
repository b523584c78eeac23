/*
 * Drives a scene for the tests. Run points Engine.Out at a fresh StringWriter, starts the scene on
 * the host and passes the commands to Then, so Run must come before Then. Then sends more commands
 * into the same log. The log is static shared state, which is why test parallelization is turned
 * off.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene through the host with the player's commands and keeps what it printed.</summary>
public static class Play
{
    public static StringWriter Log;

    public static string Run(string scene, params string[] commands)
    {
        Log = new StringWriter();
        Engine.Out = Log;
        Host.Start(scene);
        return Then(commands);
    }

    public static string Then(params string[] commands)
    {
        // Each reply is written after whatever the engine printed during that command, and the
        // whole log is returned, so later checks still see earlier output.
        foreach (var command in commands) Log.WriteLine(Host.Command(command));
        return Log.ToString();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static PlayerController Player => Find<PlayerController>("SEKHEM");
    public static Transform Sekhem => GameObject.Find("SEKHEM").transform;
}
