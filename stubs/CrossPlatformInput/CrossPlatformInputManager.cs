// Stand-in for the standard assets' cross-platform input: named virtual axes that on-screen controls
// drive; an axis that no control registered reads the engine's Input axis.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        static CrossPlatformInputManager()
        {
            Engine.AddResetter(axes.Clear);
        }

        public class VirtualAxis
        {
            public string name { get; private set; }
            public float GetValue { get; private set; }

            public VirtualAxis(string name) { this.name = name; }

            public void Update(float value) { GetValue = value; }
            public void Remove() { axes.Remove(name); }
        }

        public static bool AxisExists(string name) { return axes.ContainsKey(name); }
        public static void RegisterVirtualAxis(VirtualAxis axis) { axes[axis.name] = axis; }
        public static VirtualAxis VirtualAxisReference(string name) { return axes.TryGetValue(name, out VirtualAxis axis) ? axis : null; }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out VirtualAxis axis) ? axis.GetValue : Input.GetAxis(name); }

        /// <summary>No on-screen button is held down here, so letting one go changes nothing.</summary>
        public static void SetButtonUp(string name) { }
    }
}
