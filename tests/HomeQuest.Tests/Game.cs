using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the scene that examples/Play builds, with the program's own input lines.
static class Game
{
    // The scripts' static fields as a fresh program has them, restored before each run as Unity's domain reload does.
    static readonly (FieldInfo field, object value)[] statics = typeof(PLmove).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToArray();

    /// <summary>
    /// Arrays are cloned both when saved and when restored. Tests write into them in place
    /// (GATE.Adress, GATE.BaalAdress), and the snapshot must stay as first read.
    /// </summary>
    static object Copy(object value) => value is Array array ? array.Clone() : value;

    public static string Run(params string[] lines)
    {
        foreach (var (field, value) in statics)
        {
            field.SetValue(null, Copy(value));
        }
        Play.New();
        // Seeded after the scene is built, so everything that follows repeats from run to run.
        UnityEngine.Random.InitState(7);
        return Then(lines);
    }

    public static string Then(params string[] lines)
    {
        // Gives the screen after the last line, or null when no lines are given.
        string shown = null;
        foreach (string line in lines)
        {
            shown = Play.Handle(line);
        }
        return shown;
    }

    // What the scripts and the program print while this runs.
    public static string Printed(Action run)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Swapped only around run, so output outside it is not captured.
        Console.SetOut(output);
        run();
        Console.SetOut(console);
        return output.ToString();
    }

    // Starts a game and lets the transition end.
    public static string Started(params string[] lines) => Run(new[] { "start", "110" }.Concat(lines).ToArray());

    // Dials the address as WriteADRESS leaves it, and steps into the wormhole until the trip and its transition are done.
    public static void Travel(params int[] address)
    {
        GATE.TurnOn();
        address.CopyTo(GATE.Adress, 0);
        Scene.Player.transform.position = Vector3.zero;
        Then("110");
    }

    // The current area, where the planet's objects and what they drop stand.
    public static Transform Area => SPAWNER.Spawner.GetChild(0);
    public static IEnumerable<Transform> Items => Enumerable.Range(0, Area.childCount).Select(Area.GetChild);

    // A copy of the prefab in the current area.
    public static GameObject Put(GameObject prefab, Vector3 at) => UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity, Area);
}
