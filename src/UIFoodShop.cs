using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The food shop panel.
/// </summary>
public class UIFoodShop : MonoBehaviour
{
    public static UIFoodShop instance;

    public GameObject AdsFoodPoint;
    /// <summary>
    /// One label a special food, each named after its food.
    /// </summary>
    public UILabel[] SpecialFoodNum = new UILabel[0];
    public UILabel SnapFood;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows each special food's saved count on its label.
    /// </summary>
    public void ChangeSpecialFoodNum()
    {
        List<string> _foodlist = PlayerPrefsKey.GetCurrentFood();
        foreach (UILabel _label in SpecialFoodNum)
        {
            string _food = _foodlist.Find(f => f.Split('+')[0] == _label.name);
            _label.text = _food == null ? "0" : _food.Split('+')[1];
        }
    }

    /// <summary>
    /// Shows the food just bought.
    /// </summary>
    public void AddSnapFood(GameObject _food)
    {
        SnapFood.text = _food.name;
        SnapFood.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the shop, and the kitchen's slots show what was bought.
    /// </summary>
    public void ButtonExit()
    {
        gameObject.SetActive(false);
        if (MouseZoon.instance)
        {
            MouseZoon.instance.Start();
        }
    }
}
