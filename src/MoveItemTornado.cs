/// <summary>
/// A toy that reports its progress to MoveItemDog throughout its move.
/// </summary>
public class MoveItemTornado : MoveItem
{
    protected override bool ShowProgress
    {
        get { return true; }
    }
}
