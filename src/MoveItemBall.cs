/// <summary>
/// A toy that reports its remaining time to MoveItemDog as progress.
/// </summary>
public class MoveItemBall : MoveItem
{
    protected override bool ShowProgress
    {
        get { return true; }
    }
}
