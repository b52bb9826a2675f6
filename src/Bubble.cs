using UnityEngine;

public class Bubble : MonoBehaviour
{
    /// <summary>
    /// Values of 8 or less are the plain colours; the others are special bubbles.
    /// </summary>
    public enum Type
    {
        Color1 = 1,
        Color2 = 2,
        Color3 = 3,
        Color4 = 4,
        Color5 = 5,
        Color6 = 6,
        Color7 = 7,
        Color8 = 8,
        Color15 = 15,
        Color53 = 53,
        Color54 = 54,
        Color59 = 59,
        Color60 = 60
    }

    public Type type;
}
