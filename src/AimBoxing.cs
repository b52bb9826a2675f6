using UnityEngine;

/// <summary>
/// The look target: it follows TargetPos, and goes back to DefaultPos once IsBack.
/// </summary>
public class AimBoxing : MonoBehaviour
{
    [HideInInspector]
    public Vector3 DefaultPos;
    [HideInInspector]
    public bool IsBack = true;
    [HideInInspector]
    public Transform TargetPos;

    void Update()
    {
        if (IsBack || TargetPos == null)
        {
            transform.position = DefaultPos;
        }
        else
        {
            transform.position = TargetPos.position;
        }
    }
}
