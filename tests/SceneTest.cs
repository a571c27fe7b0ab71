using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's Time, Screen and live objects are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and does the host's part.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    /// <summary>Adds T to go (a new GameObject by default), filling its fields before it wakes.</summary>
    protected static T Add<T>(System.Action<T> fill = null, GameObject go = null) where T : Component
    {
        go ??= new GameObject();
        go.SetActive(false);
        var component = go.AddComponent<T>();
        fill?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    protected static string Output(System.Action action)
    {
        var previous = System.Console.Out;
        var writer = new StringWriter();
        System.Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(previous);
        }
        return writer.ToString();
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True((actual - expected).magnitude < tolerance, $"expected {expected}, got {actual}");
    }
}
