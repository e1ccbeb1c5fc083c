using System;
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        /// <summary>
        /// The first component under the object whose type, or one of its base types, has that name.
        /// </summary>
        public static Component GetComponentInChildren(this GameObject target, string typeName, bool includeInactive)
        {
            List<Component> list = target.GetComponentsInChildren(typeName, includeInactive);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// Every component under the object whose type, or one of its base types, has that name.
        /// </summary>
        public static List<Component> GetComponentsInChildren(this GameObject target, string typeName, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            Component[] all = target.GetComponentsInChildren(typeof(Component), includeInactive);
            for (int i = 0; i < all.Length; i++)
            {
                for (Type type = all[i].GetType(); type != null; type = type.BaseType)
                {
                    if (type.Name == typeName)
                    {
                        result.Add(all[i]);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Drops the items that are null or destroyed.
        /// </summary>
        public static void ClearNullItem<T>(ref List<T> list)
        {
            list.RemoveAll(item => item == null || item.Equals(null));
        }

        /// <summary>
        /// Destroys the object at once, as the editor needs.
        /// </summary>
        public static void DestroyObject(this GameObject target)
        {
            UnityEngine.Object.DestroyImmediate(target);
        }

        /// <summary>
        /// Is the point inside the box the two corners span. With check, the corners may be given in
        /// any order; without it, cornerA holds the low values and cornerB the high ones.
        /// </summary>
        public static bool IsInRangeWithCheck(Vector3 point, Vector3 cornerA, Vector3 cornerB, bool check)
        {
            if (check)
            {
                return IsInRangeWithCheck(point, new Vector3(Mathf.Min(cornerA.x, cornerB.x), Mathf.Min(cornerA.y, cornerB.y), Mathf.Min(cornerA.z, cornerB.z)),
                    new Vector3(Mathf.Max(cornerA.x, cornerB.x), Mathf.Max(cornerA.y, cornerB.y), Mathf.Max(cornerA.z, cornerB.z)), false);
            }
            return point.x >= cornerA.x && point.x <= cornerB.x && point.y >= cornerA.y && point.y <= cornerB.y && point.z >= cornerA.z && point.z <= cornerB.z;
        }
    }
}
