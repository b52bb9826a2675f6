/*
 * Shows a cross-promotion panel on a first load when PlayerPrefsKey.IsShowAdsBefore is false. It
 * asks the Android native utility whether the next promoted package is installed and, if it is
 * not, opens that game's panel, hides the banner and flags the native "more" view as showing.
 * Either way it advances a rotating index stored in PlayerPrefs, so each qualifying launch
 * promotes the next package.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class UIMoreGames : MonoBehaviour
{
    public GameObject[] MorePanel;
    public GameObject ClickButton;
    public GameObject CloseButton;
    private int CurrentIndex;
    private int ShownIndex;
    /// <summary>
    /// MorePanel is indexed with the same index as this array, so it needs at least as many
    /// entries.
    /// </summary>
    readonly string[] GameLink = { "com.friends.catbubble",
                                "com.forestfruit.crush",
                                "talking.myasia.girl",
    };
    void OnEnable()
    {
        DelayShow();
    }
    void DelayShow()
    {
        if (PlayerPrefsKey.IsFirstLoad && (!PlayerPrefsKey.IsShowAdsBefore))
        {
            PlayerPrefsKey.IsFirstLoad = false;
            CurrentIndex = PlayerPrefs.GetInt("MoreGameLink", 0);
            // Subscribes before the check so the asynchronous result reaches OnPackageCheckResult,
            // which unsubscribes itself after one result.
            AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
            SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(GameLink[CurrentIndex]);
        }
    }
    private void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
        if (res.IsSucceeded)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            PlayerPrefsKey.changeRoomShowAdsNumber++;
            MorePanel[CurrentIndex].SetActive(true);
            ShownIndex = CurrentIndex;
            ClickButton.SetActive(true);
            CloseButton.SetActive(true);
            PlayerPrefsKey.IsShowNativeMore = true;
            MobileAdsManager.main.HideBannerAds();
        }
        // The index advances whether or not the package was installed; with three entries, index 2
        // becomes 3 and wraps to 0.
        CurrentIndex++;
        if (CurrentIndex >= GameLink.Length)
        {
            CurrentIndex = 0;
        }
        PlayerPrefs.SetInt("MoreGameLink", CurrentIndex);
    }
    public void ClickDownLoad()
    {
        // Uses ShownIndex because CurrentIndex has already moved on to the next package.
        Application.OpenURL("market://details?id=" + GameLink[ShownIndex]);
    }
    public void CloseMore()
    {
        this.gameObject.SetActive(false);
        PlayerPrefsKey.IsShowNativeMore = false;
    }
}
