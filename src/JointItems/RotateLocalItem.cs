/*
 * Lets a full-circle rotation wrap around instead of stopping at its limits. When unlimit is set
 * and Length is exactly 360, values are wrapped into the range starting at actionLimit.x, both in
 * the end-of-action check and in SetCurrentValue. SetActionDirection turns wrapping on when a
 * full-circle item gets a new target, and a non-immediate SetTargetValue turns it off.
 */
using UnityEngine;

namespace JointItems
{
    public class RotateLocalItem : JointItem
    {
        public bool unlimit;

        public override bool CheckEndActionFlag(ref float value, float LowLimit, float highLimit)
        {
            if (CheckRotationLoop())
            {
                // Example: with actionLimit.x at -180, a value of 200 gives Repeat(380, 360) - 180
                // = -160. Returning false means a looping rotation never ends at a limit.
                value = Mathf.Repeat(value - actionLimit.x, Length) + actionLimit.x;
                print(value + ".......");
                return false;
            }
            return base.CheckEndActionFlag(ref value, LowLimit, highLimit);
        }

        public override void SetCurrentValue(float value)
        {
            if (CheckRotationLoop())
            {
                value = Mathf.Repeat(value - actionLimit.x, Length) + actionLimit.x;
            }
            base.SetCurrentValue(value);
            itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            FreshConnectedItem();
        }

        public override void SetTargetValue(float value, bool immediatelyFlag)
        {
            if (!immediatelyFlag) { unlimit = false; }
            base.SetTargetValue(value, immediatelyFlag);
        }

        public override void SetActionDirection(int targetDirection, float newTargetValue)
        {
            if (Length == 360 && newTargetValue != targetValue)
            {
                unlimit = true;
            }
            base.SetActionDirection(targetDirection, newTargetValue);
        }

        public bool CheckRotationLoop()
        {
            return unlimit && Length == 360;
        }

        public void ToggleUnlimit(bool unlimitFlag)
        {
            unlimit = unlimitFlag;
        }

    }
}
