using UnityEngine;

/// <summary>
/// A panel whose only call is to hide itself.
/// </summary>
public class UIHidePanel : MonoBehaviour
{
    public void _Hide()
    {
        gameObject.SetActive(false);
    }
}
