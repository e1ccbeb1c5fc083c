using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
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

    /// <summary>
    /// A UI object; each of its empty public Text, Image, Button and GameObject fields gets a child of that
    /// name, as the scene would wire it.
    /// </summary>
    protected static T Ui<T>(string name, Component parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Go(f.Name, c));
            else if (f.FieldType == typeof(Text) || f.FieldType == typeof(Image) || f.FieldType == typeof(Button))
                f.SetValue(c, Go(f.Name, c).AddComponent(f.FieldType));
        }
        return c;
    }

    protected static GameObject Go(string name, Component parent) { return Ui<RectTransform>(name, parent).gameObject; }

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
