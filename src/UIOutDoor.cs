/*
 * Drives the outdoor scene's UI. It shows a banner one second after start, and its click handlers
 * play player animations (one gated by a rewarded video), open store links, rate, share, load the
 * mini-games scene or quit. Most click handlers return early while PlayerPrefsKey.IsMouseOverUGUI
 * is set. The rate and exit panels pause the game by setting Time.timeScale to 0, and their
 * closing paths set it back to 1. Update maps Escape to closing the first open panel in a fixed
 * order, falling back to the exit panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIOutDoor : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static UIOutDoor instance;
    public PlayerAniController playerSet;
    public GameObject RatePanel;
    public GameObject ExitPanel;
    public GameObject AdsIcon;
    public GameObject ButtonPoint;

    /// <summary>
    /// ClickMoreApp indexes this with a number parsed from a button name; there are 22 entries, so
    /// valid names are "0" to "21".
    /// </summary>
    readonly string[] moreApp = { "market://details?id=com.talkingpuppy.bubbles",
                                "market://details?id=com.talkingpuppy.runner",
                                "market://details?id=com.pet.mania.puzzle",
                                "market://details?id=com.lily.times.monkey1.all",
                                "market://details?id=com.lily.times.tiger1.all",
                                "market://details?id=com.lily.times.chick1.all",
                                "market://details?id=com.lily.times.dragon1.all",
                                "market://details?id=com.lily.times.pony1.all",
                                "market://details?id=com.lily.times.calf1.all",
                                "market://details?id=com.lily.times.sheep1.all",
                                "market://details?id=com.lily.times.snake1.all",
                                "market://details?id=com.lily.times.mouse1.all",
                                "market://details?id=com.lily.times.rabbit1.all",
                                "market://details?id=com.lily.times.piggy1.all",
                                "market://details?id=com.lily.times.dog1.all",
                                "market://details?id=com.talkingpet.pop",
                                "market://details?id=com.pet.go",
                                "market://details?id=com.lily.talking.puppy",
                                "market://details?id=com.talking.pony.dash",
                                "market://details?id=com.talking.monkey.run",
                                "market://details?id=com.talking.petpinball",
                                "market://details?id=com.talking.chick.run",
    };
    void Awake()
    {
        instance = this;
        Application.targetFrameRate = 30;
    }
    void Start()
    {
        // Time.timeScale is global and survives scene loads, so it is reset here in case an
        // earlier pause left it at 0.
        Time.timeScale = 1;
        Invoke("ShowBannerAds", 1);
    }
    void ShowBannerAds()
    {
        // IsShowNativeMore is true while the more-games panel is open, so the banner stays hidden
        // then.
        if (!PlayerPrefsKey.IsShowNativeMore && MobileAdsManager.main != null)
        {
            MobileAdsManager.main.ShowBannerAds(TextAnchor.UpperCenter);
        }

    }
    public void ClickPlayerAni(string name)
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
            return;
        // The button name must be an integer string such as "4"; anything non-numeric makes
        // int.Parse throw.
        int i = int.Parse(name);

        // Button 4 with a visible ads icon first asks for a rewarded video, once ever: "Action_4"
        // is set to 1 only after a finished view.
        if (i == 4 && AdsIcon != null && AdsIcon.activeSelf == true)
        {
            // If no video is ready or it was already watched, the else branch plays the animation
            // as a normal click would.
            if (Advertisement.IsReady("rewardedVideo") && PlayerPrefs.GetInt("Action_" + name, 0) == 0)
            {
                var options = new ShowOptions { resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        PlayerPrefs.SetInt("Action_" + name, 1);
                        AdsIcon.SetActive(false);
                        // ButtonPoint is hidden only when no further rewarded video is ready.
                        if (ButtonPoint != null)
                            if (!Advertisement.IsReady("rewardedVideo"))
                                ButtonPoint.SetActive(false);
                    }
                } };
                // This path plays no animation; a finished video only removes the icon and records
                // the view.
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                if (PlayerPrefsKey.IsFirstMore)
                    Area730.CrossPromo.CrossPromoController.Instance.ShowPromoWindow();
                playerSet.ClickAniButton(name);
            }
        }
        else
        {
            if (PlayerPrefsKey.IsFirstMore)
                Area730.CrossPromo.CrossPromoController.Instance.ShowPromoWindow();
            playerSet.ClickAniButton(name);
        }
    }
    public void ClickMoreApp(string ButtonName)
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
            return;
        int index = int.Parse(ButtonName);
        // For example, "3" opens the fourth store link.
        Application.OpenURL(moreApp[index]);
    }
    public void ShowRatePanel()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
            return;

        // Time stays frozen until CloseRatePanel runs, which Share and Rate also call.
        Time.timeScale = 0;
        RatePanel.SetActive(true);
    }
    public void CloseRatePanel()
    {
        Time.timeScale = 1;
        RatePanel.SetActive(false);
    }
    public void Share()
    {
        CloseRatePanel();
        UM_ShareUtility.ShareMedia("Share to Friends", "I find a cool Talking Game, the link is market://details?id=" + Application.identifier + " . Wish play with you.Come join me! ");
    }
    public void Rate()
    {
        CloseRatePanel();
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
    public void SmallGames()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
            return;

        PlayerPrefs.SetString("PreviousScene", SceneManager.GetActiveScene().name);
        if (MobileAdsManager.main)
        {
            MobileAdsManager.main.HideBannerAds();
        }

        // The banner was already hidden above. When an interstitial is ready, "Games" is handed to
        // the ads manager and the scene is not loaded here.
        if (MobileAdsManager.main && MobileAdsManager.main.IsInterstitialReady())
        {
            MobileAdsManager.main.ShowInterstitialAds("Games");
            return;
        }
        else
        {
            SceneManager.LoadScene("Games");
        }
    }
    public void ShowExitPanel()
    {
        Time.timeScale = 0;
        ExitPanel.SetActive(true);
    }
    public void HideExitPanel()
    {
        Time.timeScale = 1;
        ExitPanel.SetActive(false);
    }
    public void Exit()
    {
        Time.timeScale = 1;
        // The ads manager's OnDestroy is called directly before quitting.
        if (MobileAdsManager.main)
            MobileAdsManager.main.OnDestroy();
        Application.Quit();
    }
    public void ResetBall()
    {
        playerSet.ResetBall();
    }
    void Update()
    {
        //KeyEvent
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (RatePanel.activeSelf)
            {
                CloseRatePanel();
            }
            else if (ExitPanel.activeSelf)
            {
                HideExitPanel();
            }
            else if (UIHUD.instance.LoadName.gameObject.activeSelf)
            {
                UIHUD.instance.LoadName._Hide();
            }
            else if (UIHUD.instance.AdsPanel.activeSelf)
            {
                UIHUD.instance.CloseAdsPanel();
            }
            else if (UIHUD.instance.UpGrade.gameObject.activeSelf)
            {
                UIHUD.instance.UpGrade._Hide();
            }
            else if (UIHUD.instance.panellevel.gameObject.activeSelf)
            {
                UIHUD.instance.panellevel._Hide();
            }
            else if (UIHUD.instance.FoodShop.gameObject.activeSelf)
            {
                UIHUD.instance.FoodShop.ButtonExit();
            }
            else if (UIFurnitureInfo.instance._game_obj.activeSelf)
            {
                // Both _Hide and Buttonback are called to leave the furniture info view.
                UIFurnitureInfo.instance._Hide();
                UIFurnitureInfo.instance.Buttonback();
            }
            else if (UIHUD.instance.MoreAppPanel2.activeSelf)
            {
                // The download panel sits inside MoreAppPanel2 and closes first, so one press
                // backs out one level.
                if (UIHUD.instance.DownLoadPanel.activeSelf)
                {
                    UIHUD.instance.DownLoadPanel.SetActive(false);
                }
                else
                {
                    UIHUD.instance.MoreAppPanel2.SetActive(false);
                }
            }
            else if (UIHUD.instance.ScreenShot.ScreenShotPanel.activeSelf)
            {
                UIHUD.instance.ScreenShot.CloseScreenShot();
            }
            else
            {
                ShowExitPanel();
            }
        }
    }
}
