/*
 * Base class for every test: a snapshot taken once records each static field that is neither const
 * nor readonly across the game assembly. The constructor silences Console.Error, resets Host,
 * writes the snapshot values back and clears the recorded MoPubAds calls. The helpers create named
 * objects through Scenes.Make with common component sets: rigid box bodies, trigger boxes and a
 * tagged player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new engine stand-in and the game's statics as at launch.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// The snapshot is taken when GameTest is first initialised. Const and readonly fields are left
    /// out, so only reassignable statics are restored. Types with open generic parameters are
    /// skipped because their fields cannot be read without type arguments.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> launch = typeof(GlobalGameHandler).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    protected GameTest()
    {
        // Output printed during setup is discarded; tests that read the log redirect Console.Error
        // again.
        Console.SetError(TextWriter.Null);
        Host.Reset();
        // The statics are restored after Host.Reset, so the launch values are what each test body
        // sees.
        foreach (var f in launch) f.Key.SetValue(null, f.Value);
        MoPubAds.calls.Clear();
    }

    protected static GameObject Make(string name, Transform parent = null, bool active = true) => Scenes.Make(name, parent, active);

    protected static Transform Make(string name, Vector3 position)
    {
        var t = Make(name).transform;
        t.position = position;
        return t;
    }

    protected static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    protected static T Make<T>(string name, Vector3 position = default) where T : Component
    {
        var go = Make(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The Rigidbody gets a default BoxCollider and, unless a tag is given, stays Untagged.
    /// </summary>
    protected static GameObject Body(string name, Vector3 position, string tag = "Untagged")
    {
        var go = Make<Rigidbody>(name, position).gameObject;
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        return go;
    }

    protected static T Trigger<T>(string name, Vector3 position = default) where T : Component
    {
        var go = Make(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The player is a CharacterController named Main Player and tagged Player.
    /// </summary>
    protected static GameObject Player(Vector3 position = default)
    {
        var go = Make<CharacterController>("Main Player", position).gameObject;
        go.tag = "Player";
        return go;
    }

    /// <summary>
    /// Passes when the distance between the vectors is under 0.001; a failure message shows both
    /// vectors.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
}
