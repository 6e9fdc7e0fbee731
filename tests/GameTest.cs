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
    static readonly Dictionary<FieldInfo, object> launch = typeof(GlobalGameHandler).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    protected GameTest()
    {
        Console.SetError(TextWriter.Null);
        Host.Reset();
        foreach (var f in launch) f.Key.SetValue(null, f.Value);
        MoPubAds.calls.Clear();
    }

    protected static GameObject Make(string name, Transform parent = null, bool active = true) => Scenes.Make(name, parent, active);

    protected static T Make<T>(string name, Vector3 position = default) where T : Component
    {
        var go = Make(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }
}
