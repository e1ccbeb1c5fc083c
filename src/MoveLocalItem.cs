/*
 * A joint item driven along its local position: Init reads the start value from the root, and
 * SetCurrentValue writes it back and refreshes connected items.
 */
using UnityEngine;
using JointItems;

public class MoveLocalItem : JointItem
{
    public override void Init()
    {
        base.Init();
        actionCurrentValue = itemRoot.localPosition;
    }

    public override void SetCurrentValue(float value)
    {
        base.SetCurrentValue(value);
        itemRoot.localPosition = actionCurrentValue;
        FreshConnectedItem();
    }
}
