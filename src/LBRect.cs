/// <summary>
/// The play area's walls.
/// </summary>
public class LBRect
{
    public float left;
    public float right;
    public float top;
}
