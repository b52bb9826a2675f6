using UnityEngine;

/// <summary>
/// One entry of a ReplacFurnitureReaction, an asset of its own. The choice for a room and a type is
/// kept in PlayerPrefs as the chosen entry's path.
/// </summary>
public abstract class FurnitureData : ScriptableObject
{
    public bool furniture_is_slelect;
    string furniture_key;

    /// <summary>
    /// The path this entry saves when chosen.
    /// </summary>
    protected abstract string FurniturePath { get; }

    /// <summary>
    /// Once a choice is saved for this room and type, this entry is selected only if it is that choice.
    /// </summary>
    public void Init(PlayerStateManager.Room _room, ReplacFurnitureReaction.FurnitureType _type)
    {
        furniture_key = "Furniture_" + _room + "_" + _type;
        if (PlayerPrefs.HasKey(furniture_key))
        {
            furniture_is_slelect = PlayerPrefs.GetString(furniture_key) == FurniturePath;
        }
    }

    public void SetFurnitreState(string _state)
    {
        PlayerPrefs.SetString(furniture_key, _state);
    }

    public void SetFurnitreIsSelect(bool _isselect)
    {
        furniture_is_slelect = _isselect;
    }
}
