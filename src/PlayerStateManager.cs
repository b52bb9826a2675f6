using UnityEngine;

/// <summary>
/// Changes the pet's saved stats. The flag of each ChangeValue call says whether the value is added
/// (true) or set (false); either way the stat stays within 0 to 100.
/// </summary>
public class PlayerStateManager : MonoBehaviour
{
    public enum Room
    {
        OutDoor,
        LivingRoom,
        BedRoom,
        Kitchenroom,
        DressRoom
    }

    public static PlayerStateManager instance;

    public float PlayerValueClean
    {
        get { return PlayerPrefsKey.GetStateData(PlayerPrefsKey.StateClean); }
    }

    void Awake()
    {
        instance = this;
    }

    public void ChangeValueHunger(float _value, bool _isadd) { ChangeValue(PlayerPrefsKey.StateHunger, _value, _isadd); }
    public void ChangeValueClean(float _value, bool _isadd) { ChangeValue(PlayerPrefsKey.StateClean, _value, _isadd); }
    public void ChangeValueHappy(float _value, bool _isadd) { ChangeValue(PlayerPrefsKey.StateHappy, _value, _isadd); }
    public void ChangeValueIntelligence(float _value, bool _isadd) { ChangeValue(PlayerPrefsKey.StateIntelligence, _value, _isadd); }
    public void ChangeValueSleep(float _value, bool _isadd) { ChangeValue(PlayerPrefsKey.StateSleep, _value, _isadd); }

    void ChangeValue(string _key, float _value, bool _isadd)
    {
        PlayerPrefsKey.SetStateData(_key, _isadd ? PlayerPrefsKey.GetStateData(_key) + _value : _value);
    }

    /// <summary>
    /// Follows the saved sleep flag after it was flipped.
    /// </summary>
    public void ChangePlayerIsSleep()
    {
        PlayerPrefsKey.PlayerIsSleep = PlayerPrefsKey.GetStatePLayerIsSleepData();
    }
}
