/// <summary>
/// A toy that moves out without reporting any progress to MoveItemDog.
/// </summary>
public class MoveItemBone : MoveItem
{
    protected override bool ShowProgress
    {
        get { return false; }
    }
}
