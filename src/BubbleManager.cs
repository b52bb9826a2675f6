using UnityEngine;

/// <summary>
/// On the object named "Controller".
/// </summary>
public class BubbleManager : MonoBehaviour
{
    public bool costCoin;

    public void createEffect(string _effect, Vector3 _pos)
    {
        GameObject _obj = Instantiate(Resources.Load(_effect, typeof(GameObject))) as GameObject;
        _obj.transform.position = _pos;
    }
}
