/*
 * Reads and writes the saved game through PlayerPrefs under fixed keys, each with a default when
 * the key is absent. The food list is one string: "|" joins the entries and "+" joins the fields
 * inside each entry. AddCurrentFood reads that list, edits it and writes it back whole. Stats are
 * floats clamped to 0 to 100 and default to 50.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// The saved game (PlayerPrefs) and the flags that last one launch.
/// </summary>
public static class PlayerPrefsKey
{
    // Flags of this launch only.
    public static bool PlayerIsSleep;
    /// <summary>
    /// This is true at the start of each launch.
    /// </summary>
    public static bool IsFirstLoad = true;
    public static bool IsShowAdsBefore;
    public static bool IsShowNativeMore;
    public static bool IsFirstMore;
    public static int changeRoomShowAdsNumber;

    public static bool IsMouseOverUGUI
    {
        // With no current EventSystem the pointer never counts as over the UI.
        get { return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(); }
    }
    public static bool IsMouseOverUI
    {
        get { return IsMouseOverUGUI; }
    }

    public static bool IsFirstInstall
    {
        // A missing key reads as 1, so a fresh install is true until false is stored.
        get { return PlayerPrefs.GetInt("IsFirstInstall", 1) == 1; }
        set { PlayerPrefs.SetInt("IsFirstInstall", value ? 1 : 0); }
    }

    /// <summary>
    /// A fresh install's pet is the Puppy.
    /// </summary>
    public static PlayerAniController.PlayerType GetPlayerType()
    {
        // The pet type is saved as its enum's int value.
        return (PlayerAniController.PlayerType)PlayerPrefs.GetInt("PlayerType", (int)PlayerAniController.PlayerType.Puppy);
    }

    #region 食物
    /// <summary>
    /// Each entry is "Name+Count+EatValue", in the order each food was first added.
    /// </summary>
    public static List<string> GetCurrentFood()
    {
        string _foods = PlayerPrefs.GetString("CurrentFood", string.Empty);
        // An empty string becomes an empty list rather than a list holding one blank entry.
        return _foods.Length == 0 ? new List<string>() : new List<string>(_foods.Split('|'));
    }

    /// <summary>
    /// Adds _num to the food's count; a new food goes at the end, and one whose count falls to 0 is dropped.
    /// </summary>
    public static void AddCurrentFood(string _name, int _num, float _eatvalue)
    {
        List<string> _foodlist = GetCurrentFood();
        // An entry matches when the text before its first "+" equals the name.
        int _index = _foodlist.FindIndex(f => f.Split('+')[0] == _name);
        // A new food starts at count "0" with the given eat value. An existing food keeps its
        // stored eat value and _eatvalue is ignored.
        string[] _old = _index >= 0 ? _foodlist[_index].Split('+') : new[] { _name, "0", _eatvalue.ToString() };
        // For example, "Cake+2+5" plus -2 gives a count of 0, so the entry is removed.
        int _count = _num + int.Parse(_old[1]);
        if (_index < 0)
        {
            _index = _foodlist.Count;
            // This placeholder keeps _index valid. A new food with a _num of 0 or less is removed
            // again at once, so nothing is added.
            _foodlist.Add(null);
        }
        if (_count > 0)
        {
            _foodlist[_index] = _name + "+" + _count + "+" + _old[2];
        }
        else
        {
            _foodlist.RemoveAt(_index);
        }
        PlayerPrefs.SetString("CurrentFood", string.Join("|", _foodlist));
    }
    #endregion

    #region 状态
    // The pet's stats, each kept within 0 to 100.
    public const string StateHunger = "StateHunger";
    public const string StateHappy = "StateHappy";
    public const string StateIntelligence = "StateIntelligence";
    public const string StateSleep = "StateSleep";
    public const string StateClean = "StateClean";

    public static float GetStateData(string _key)
    {
        return PlayerPrefs.GetFloat(_key, 50);
    }
    public static void SetStateData(string _key, float _value)
    {
        // A value of 120 is saved as 100, and a value of -5 is saved as 0.
        PlayerPrefs.SetFloat(_key, System.Math.Clamp(_value, 0, 100));
    }
    public static float GetStateHungerData() { return GetStateData(StateHunger); }
    public static float GetStateHappyData() { return GetStateData(StateHappy); }
    public static float GetStateIntelligenceData() { return GetStateData(StateIntelligence); }
    public static float GetStateSleepData() { return GetStateData(StateSleep); }

    public static bool GetStatePLayerIsSleepData()
    {
        // Only a stored value of 1 means asleep.
        return PlayerPrefs.GetInt("PlayerIsSleep", 0) == 1;
    }
    public static void SetStatePLayerIsSleepData(bool _sleep)
    {
        PlayerPrefs.SetInt("PlayerIsSleep", _sleep ? 1 : 0);
    }
    #endregion

    public static int GetGameCoins()
    {
        return PlayerPrefs.GetInt("GameCoins", 0);
    }
    public static void AddGameCoins(int _coins)
    {
        // The sum has no bound, so a negative _coins subtracts.
        PlayerPrefs.SetInt("GameCoins", GetGameCoins() + _coins);
    }

    public static int GetGameCurrentLevelData()
    {
        // A missing key means level 1.
        return PlayerPrefs.GetInt("GameCurrentLevel", 1);
    }
}
