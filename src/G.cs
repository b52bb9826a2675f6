/// <summary>
/// The bubble game's sizes and effects.
/// </summary>
public static class G
{
    public static int moverows = 12;
    public static int movecols = 11;
    public static float radius = 32f;
    public static string effect_boom2 = "Effect/boom2";
}
