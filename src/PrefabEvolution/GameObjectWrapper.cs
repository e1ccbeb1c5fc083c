/*
 * Wraps a GameObject so its own active flag can be used as a property, read from activeSelf and
 * written through SetActive.
 */
using UnityEngine;

namespace PrefabEvolution
{
    public class GameObjectWrapper
    {
        public GameObject target;

        public bool m_IsActive
        {
            get
            {
                return target.activeSelf;
            }
            set
            {
                target.SetActive(value);
            }
        }

        public GameObjectWrapper(GameObject target)
        {
            this.target = target;
        }
    }
}
