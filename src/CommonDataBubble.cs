/// <summary>
/// The bubble game now being played.
/// </summary>
public static class CommonDataBubble
{
    public static int current_game_type;
    public static int current_game_addType;
    public static bool moveModeAlive;
}
