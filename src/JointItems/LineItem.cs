/*
 * Treats the distance from itemRoot to targetConnect as the item's value and spreads it over
 * connectedItems as one shared percent, so the connected items extend together to cover that
 * distance.
 */
using System.Security.Principal;
using UnityEngine;

namespace JointItems
{
    public class LineItem : JointItem
    {
        public                          Transform           targetConnect;
        public                          Vector3             targetPointLocalPosition;
        public                          float               initLength;

        #region Line Fuction
        [ContextMenu("FreshItem")]
        public override void FreshItem()
        {
            if (targetConnect != null)
            {
                // Measures in itemRoot's local space, then undoes itemRoot's scale so the length
                // is comparable with the limits.
                targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
                LocalScalePositionToNormalScale(ref targetPointLocalPosition);
                SetCurrentValue(targetPointLocalPosition.magnitude);
            }
        }

        [ContextMenu("Init")]
        public override void Init()
        {
            CaculateLineItemLimit();
        }

        #endregion

        [ContextMenu("CaculateLineItemLimit")]
        public void CaculateLineItemLimit()
        {
            // Example: initLength 1 and two connected items of Length 0.5 give limits 1 to 2, so a
            // distance of 1.5 is 50 percent.
            actionLimit.x = initLength;
            actionLimit.y = initLength;
            for (int i = 0; i < connectedItems.Count; i++)
            {
                actionLimit.y += connectedItems[i].Length;
            }
        }

        public override void SetCurrentValue(float value)
        {
            // After the base clamp, each connected item jumps to the same percent of its own
            // range.
            base.SetCurrentValue(value);
            
            float percent = this.GetPercentValue();
            for (int i = 0; i < connectedItems.Count; i++)
            {
                connectedItems[i].SetPercentValue(percent, true);
            }
        }
    }
}
