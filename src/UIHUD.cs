/*
 * Holds public references to the screen's panels and exposes the most recently awakened instance
 * through the static field; CloseAdsPanel only deactivates the ads panel.
 */
using UnityEngine;

/// <summary>
/// The screen's panels.
/// </summary>
public class UIHUD : MonoBehaviour
{
    public static UIHUD instance;

    public UIFoodShop FoodShop;
    public UIHidePanel LoadName;
    public UIHidePanel UpGrade;
    public UIHidePanel panellevel;
    public GameObject AdsPanel;
    public GameObject MoreAppPanel2;
    public GameObject DownLoadPanel;
    public UIScreenShot ScreenShot;

    void Awake()
    {
        instance = this;
    }

    public void CloseAdsPanel()
    {
        AdsPanel.SetActive(false);
    }
}
