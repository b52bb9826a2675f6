using UnityEngine;

/// <summary>
/// The cat's sleeping look is a model of its own: shows it, or the awake one, from
/// PlayerPrefsKey.PlayerIsSleep.
/// </summary>
public class PlayerSleepCat : MonoBehaviour
{
    public GameObject SleepObj;
    public GameObject AwakeObj;

    public void SetState()
    {
        SleepObj.SetActive(PlayerPrefsKey.PlayerIsSleep);
        AwakeObj.SetActive(!PlayerPrefsKey.PlayerIsSleep);
    }
}
