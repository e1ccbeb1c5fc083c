using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the engine's reset and fails when an error or exception was logged.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
    }

    public virtual void Dispose()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected.ToString() + ", got " + actual.ToString());
    }

    protected static void Near(Color expected, Color actual)
    {
        Vector3 a = new Vector3(expected.r - actual.r, expected.g - actual.g, expected.b - actual.b);
        Assert.True(a.magnitude < 1e-3f && Mathf.Abs(expected.a - actual.a) < 1e-3f, "expected " + expected + ", got " + actual);
    }

    /// <summary>A key pressed for one frame and let go in the next, as a player taps it.</summary>
    protected static void Tap(KeyCode key)
    {
        Engine.SetKey(key, true);
        Engine.Frame();
        Engine.SetKey(key, false);
        Engine.Frame();
    }
}
