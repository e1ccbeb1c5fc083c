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

    /// <summary>A key pressed for one frame and let go in the next, as a player taps it.</summary>
    protected static void Tap(KeyCode key)
    {
        Engine.SetKey(key, true);
        Engine.Frame();
        Engine.SetKey(key, false);
        Engine.Frame();
    }
}
