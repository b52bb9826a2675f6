/// <summary>
/// A thrown toy that shows no progress while it is in play.
/// </summary>
public class MoveItemFrisBee : MoveItem
{
    protected override bool ShowProgress
    {
        get { return false; }
    }
}
