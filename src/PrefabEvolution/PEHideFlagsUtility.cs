using System;
using System.Linq;
using UnityEngine;

namespace PrefabEvolution
{
    static class PEHideFlagsUtility
    {
        /// <summary>
        /// Sets or clears the specified HideFlags on the object.
        /// </summary>
        /// <param name="value">When true, adds the flags, when false removes them.</param>
        internal static void HideFlagsSet(this UnityEngine.Object obj, UnityEngine.HideFlags flags, bool value)
        {
            if (value)
                AddHideFlags(obj, flags);
            else
                RemoveHideFlags(obj, flags);
        }

        /// <summary>
        /// Adds HideFlags to the object.
        /// </summary>
        internal static void AddHideFlags(this UnityEngine.Object obj, UnityEngine.HideFlags flags)
        {
            // OR adds only the given bits and keeps flags that are already set.
            obj.hideFlags |= flags;
        }

        /// <summary>
        /// Remove HideFlags from the object.
        /// </summary>
        internal static void RemoveHideFlags(this UnityEngine.Object obj, UnityEngine.HideFlags flags)
        {
            // ANDing with the complement clears only the given bits and leaves the other flags as
            // they were.
            obj.hideFlags &= ~flags;
        }
    }
}
