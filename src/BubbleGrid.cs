/// <summary>
/// The fixed board's grid; the rotating board only keeps a field of this type.
/// </summary>
public class BubbleGrid
{
}
