using UnityEngine;

/// <summary>
/// The panel listing a furniture reaction's entries; picking one selects and shows it.
/// </summary>
public class UIFurnitureInfo : MonoBehaviour
{
    public static UIFurnitureInfo instance;

    public GameObject _game_obj;
    /// <summary>
    /// One button an entry; an outdoor reaction's entry n+4 styles its second target along with
    /// entry n, so only its first Length - 4 entries get a button.
    /// </summary>
    public GameObject[] _furniture_items = new GameObject[0];
    ReplacFurnitureReaction current_reaction;

    void Awake()
    {
        instance = this;
    }

    public void ShowFurnitureInfo(ReplacFurnitureReaction _reaction)
    {
        current_reaction = _reaction;
        _game_obj.SetActive(true);
        int _shown = _reaction.furnituredatas.Length - (_reaction.is_outdoor ? 4 : 0);
        for (int i = 0; i < _furniture_items.Length; i++)
        {
            _furniture_items[i].SetActive(i < _shown);
        }
    }

    public void ClickFurnitureItem(int _current_tag)
    {
        current_reaction.SelectCurrentTag(_current_tag);
        current_reaction.ShowCurrentTagObj(_current_tag);
    }

    public void _Hide()
    {
        _game_obj.SetActive(false);
    }

    /// <summary>
    /// Closes the panel and lets go of the reaction it was showing.
    /// </summary>
    public void Buttonback()
    {
        _game_obj.SetActive(false);
        current_reaction = null;
    }
}
