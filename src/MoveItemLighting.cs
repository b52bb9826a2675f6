/// <summary>
/// A toy whose remaining time is reported as progress while it moves.
/// </summary>
public class MoveItemLighting : MoveItem
{
    protected override bool ShowProgress
    {
        get { return true; }
    }
}
