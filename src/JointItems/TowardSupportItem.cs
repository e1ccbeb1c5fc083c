/*
 * Points the item root at a target transform and copies the resulting rotation onto that target,
 * with an optional extra turn in the root's own axes. Reset finds the target as a sibling named
 * like this object with "Root" replaced by "Target". Init and FreshItem both redo the facing
 * before the base refresh.
 */
using UnityEngine;

namespace JointItems
{
    public class TowardSupportItem : JointItem
    {
        public Transform targetConnect;
        public bool rotationAdjust;
        public Vector3 rotationAdjustValue;
        public override void Reset()
        {
            if (transform.parent != null)
            {
                targetConnect = transform.parent.Find(name.Replace("Root", "Target"));
            }
            if (targetConnect != null)
            {
                print(gameObject.name + ":" + targetConnect.position);
            }
            base.Reset();
        }
        [ContextMenu("FreshItem")]
        public override void FreshItem()
        {
            TowardLookAtForward();
            base.FreshItem();
        }
        [ContextMenu("TowardLookAtForward")]
        public void TowardLookAtForward()
        {
            itemRoot.LookAt(targetConnect, itemRoot.up);
            if (rotationAdjust)
            {
                // The adjustment is applied after LookAt, so it is part of the rotation copied to
                // targetConnect below.
                itemRoot.Rotate(rotationAdjustValue, Space.Self);
            }
            if (targetConnect != null)
            {
                targetConnect.rotation = itemRoot.rotation;
            }
        }

        public override void Init()
        {
            base.Init();
            FreshItem();
        }
    }
}
