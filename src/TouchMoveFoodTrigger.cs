/*
 * Forwards drag events on a food item to MouthSet. Drag start and drag end notify it, a full
 * stomach calls MoveEndFull, and the base end handling is followed by OnPickUp.
 */
using UnityEngine;

public class TouchMoveFoodTrigger : TouchMoveTrigger
{
    public override void TouchEndMethed()
    {
        base.TouchEndMethed();

        MouthSet.OnPickUp(this.gameObject);
    }

    public override void TouchBeginMethed()
    {
        if (MouthSet != null)
            MouthSet.MoveBegin(transform);
    }

    public override void TouchEndMethed2()
    {

        if (MouthSet != null)
            MouthSet.MoveEnd();

    }

    public override void TouchEndFull()
    {
        MouthSet.MoveEndFull();
    }
}
