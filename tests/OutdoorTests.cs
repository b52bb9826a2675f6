/*
 * Tests the outdoor scene's UI. Build assembles an EventSystem, the ads manager, a HUD whose
 * panels start hidden, the furniture panel, an animated pet and the UIOutDoor under test. The
 * tests cover pet actions gated by a rewarded video, store links and sharing, panels that pause
 * the game, the order in which Escape closes panels, the switch to the Games scene, the
 * companion-game panel, reminder scheduling, startup timing, and buttons that do nothing while the
 * pointer is over the UI. Relaunch starts a new scene while keeping PlayerPrefs, which is what
 * lets saved choices carry over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class OutdoorTests : SceneTest
{
    UIOutDoor ui;
    UIHUD hud;
    EventSystem events;
    MobileAdsManager ads;
    Animator pet;

    /// <summary>
    /// Hidden by default, so every later activeSelf check shows that some call opened the panel.
    /// </summary>
    static GameObject Off(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static T Off<T>() where T : Component, new()
    {
        T c = Make<T>();
        c.gameObject.SetActive(false);
        return c;
    }

    /// <summary>
    /// The ads manager and EventSystem must exist before UIOutDoor, since its buttons are expected
    /// to read the pointer guard and banner state.
    /// </summary>
    void Build()
    {
        events = Make<EventSystem>();
        ads = Make<MobileAdsManager>();
        hud = Make<UIHUD>();
        hud.LoadName = Off<UIHidePanel>();
        hud.UpGrade = Off<UIHidePanel>();
        hud.panellevel = Off<UIHidePanel>();
        hud.FoodShop = Off<UIFoodShop>();
        hud.AdsPanel = Off("AdsPanel");
        hud.MoreAppPanel2 = Off("MoreAppPanel2");
        hud.DownLoadPanel = Off("DownLoadPanel");
        hud.ScreenShot = Make<UIScreenShot>();
        hud.ScreenShot.ScreenShotPanel = Off("ScreenShotPanel");
        // This panel is one of those Escape is expected to close.
        Make<UIFurnitureInfo>()._game_obj = Off("FurnitureInfo");
        pet = Make<Animator>("Player");
        ui = Make<UIOutDoor>();
        ui.playerSet = pet.gameObject.AddComponent<PlayerAniController>();
        ui.playerSet.PlayerAni = pet;
        ui.RatePanel = Off("RatePanel");
        ui.ExitPanel = Off("ExitPanel");
        ui.AdsIcon = Off("AdsIcon");
    }

    /// <summary>
    /// The object is made inactive and activated only after its fields are filled, because the
    /// panel is expected to choose what to show on its first enable.
    /// </summary>
    static UIMoreGames More()
    {
        GameObject g = Off("MoreGames");
        var m = g.AddComponent<UIMoreGames>();
        m.MorePanel = new[] { Off("More0"), Off("More1"), Off("More2") };
        m.ClickButton = Off("ClickButton");
        m.CloseButton = Off("CloseButton");
        g.SetActive(true);
        return m;
    }

    /// <summary>
    /// Unlike the SceneTest constructor, this keeps PlayerPrefs, so values such as MoreGameLink
    /// carry into the next launch.
    /// </summary>
    void Relaunch()
    {
        Host.NewScene();
        PlayerPrefsKey.IsFirstLoad = true;
        PlayerPrefsKey.IsShowNativeMore = false;
        Build();
    }

    int Action() { return pet.GetInteger("ActionType"); }

    [Fact]
    public void ActionButtonsPlayAndAFinishedVideoUnlocksAction4ForGood()
    {
        Build();
        ui.ClickPlayerAni("2");
        Assert.Equal(2, Action());
        // When no ad is ready, action 4 plays even though the ad icon is shown.
        ui.AdsIcon.SetActive(true);
        ui.ClickPlayerAni("4");
        Assert.Equal(4, Action());

        // Reset to 0 so the next assertions can tell whether the action played.
        pet.SetInteger("ActionType", 0);
        Advertisement.Ready = true;
        Advertisement.NextResult = ShowResult.Skipped;
        // Once an ad is ready, a skipped video leaves the icon up. A finished one saves Action_4
        // as 1, hides the icon and does not play the action.
        ui.ClickPlayerAni("4");
        Assert.True(ui.AdsIcon.activeSelf);
        Advertisement.NextResult = ShowResult.Finished;
        ui.ClickPlayerAni("4");
        Assert.Equal(0, Action());
        Assert.Equal(1, PlayerPrefs.GetInt("Action_4"));
        Assert.False(ui.AdsIcon.activeSelf);

        // With the unlock saved, action 4 plays even when the icon is shown again.
        ui.AdsIcon.SetActive(true);
        ui.ClickPlayerAni("4");
        Assert.Equal(4, Action());
    }

    [Fact]
    public void LinksOpenTheStoreAndShareSharesThisApp()
    {
        Build();
        // The app code maps to another app's store page, and Rate opens this app's own page by
        // Application.identifier.
        ui.ClickMoreApp("21");
        ui.ShowRatePanel();
        ui.Rate();
        Assert.Equal(new[] { "market://details?id=com.talking.chick.run", "market://details?id=" + Application.identifier }, Application.OpenedURLs);
        ui.ShowRatePanel();
        ui.Share();
        Assert.False(ui.RatePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The shared text must hold the app's store id followed by a space.
        Assert.Contains("id=" + Application.identifier + " ", Assert.Single(UM_ShareUtility.Shared));
    }

    [Fact]
    public void PanelsPauseTheGameAndEscapeClosesTheFirstOpenOne()
    {
        Build();
        ui.ShowRatePanel();
        Assert.Equal(0, Time.timeScale);
        ui.CloseRatePanel();
        Assert.Equal(1, Time.timeScale);
        ui.ShowExitPanel();
        Assert.Equal(0, Time.timeScale);
        ui.HideExitPanel();
        Assert.Equal(1, Time.timeScale);
        ui.ShowExitPanel();
        ui.Exit();
        Assert.True(Application.QuitCalled && Time.timeScale == 1);

        // Listed in the order Escape is expected to close them: each press closes the first panel
        // still open.
        GameObject[] panels = { ui.RatePanel, ui.ExitPanel, hud.LoadName.gameObject, hud.AdsPanel, hud.UpGrade.gameObject,
            hud.panellevel.gameObject, hud.FoodShop.gameObject, UIFurnitureInfo.instance._game_obj, hud.DownLoadPanel,
            hud.MoreAppPanel2, hud.ScreenShot.ScreenShotPanel };
        foreach (GameObject p in panels) p.SetActive(true);
        // Runs one step more than there are panels: at step i, panels i and later are still open,
        // and the last press, with all of them closed, opens the exit panel and pauses.
        for (int i = 0; i <= panels.Length; i++)
        {
            Assert.Equal(panels.Select((p, j) => j >= i), panels.Select(p => p.activeSelf));
            Input.PressKey(KeyCode.Escape);
            Host.Frame();
        }
        Assert.True(ui.ExitPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SmallGamesSavesTheSceneHidesTheBannerAndLoadsGames()
    {
        // Runs once with the interstitial not ready and once with it ready, and both runs must end
        // the same way.
        for (int ready = 0; ready < 2; ready++)
        {
            Host.NewScene("OutDoor");
            Build();
            ads.BannerShown = true;
            ads.InterstitialReady = ready == 1;
            ui.SmallGames();
            Assert.Equal("OutDoor", PlayerPrefs.GetString("PreviousScene"));
            Assert.False(ads.BannerShown || ads.InterstitialReady);
            Host.Frame();
            Assert.Equal("Games", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void CompanionGamesShowTheNextGameNotInstalledOnTheFirstEnable()
    {
        // On its first enable the panel shows companion 0 with both buttons and hides the banner.
        Build();
        ads.BannerShown = true;
        UIMoreGames m = More();
        Assert.Equal(new[] { true, false, false }, m.MorePanel.Select(p => p.activeSelf));
        Assert.True(m.ClickButton.activeSelf && m.CloseButton.activeSelf);
        Assert.False(ads.BannerShown);
        m.CloseMore();
        Assert.False(m.gameObject.activeSelf || PlayerPrefsKey.IsShowNativeMore);
        m.gameObject.SetActive(true);
        Assert.Equal(1, PlayerPrefs.GetInt("MoreGameLink"));

        // With the next companion's package installed, nothing shows after a relaunch.
        Relaunch();
        AndroidNativeUtility.InstalledPackages.Add("com.forestfruit.crush");
        m = More();
        Assert.False(m.gameObject.activeSelf || m.MorePanel[1].activeSelf);
        // The installed list is not cleared on relaunch, so the panel moves on to the third
        // companion, and its download link resets MoreGameLink to 0.
        Relaunch();
        m = More();
        Assert.True(m.MorePanel[2].activeSelf);
        m.ClickDownLoad();
        Assert.Equal("market://details?id=talking.myasia.girl", Assert.Single(Application.OpenedURLs));
        Assert.Equal(0, PlayerPrefs.GetInt("MoreGameLink"));
    }

    [Fact]
    public void RemindersReplaceTheEarlierOnesAtOneThreeAndFiveDays()
    {
        AndroidNotificationManager n = AndroidNotificationManager.Instance;
        // This earlier reminder must be replaced, not kept alongside the new ones.
        n.ScheduleLocalNotification("Old", "Old", 60);
        Make<NativeNotification>();
        Host.Frame();
        // Delays in seconds: 1, 3 and 5 days times 86400 give 86400, 259200 and 432000.
        Assert.Equal(new[] { 1, 3, 5 }.Select(d => d * 24 * 3600), n.Scheduled.Select(s => s.seconds));
    }

    [Fact]
    public void AtStartTheGameRunsAt30AndTheBannerShowsASecondLaterUnlessCompanionGamesAreUp()
    {
        // Starting from -1 and a time scale of 0 shows that startup itself sets 30 and 1.
        Application.targetFrameRate = -1;
        Build();
        Time.timeScale = 0;
        Host.Run(0.9f);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ads.BannerShown);
        Host.Run(0.2f);
        Assert.True(ads.BannerShown);

        // With the companion panel up, the banner stays hidden even well after one second.
        Relaunch();
        More();
        Host.Run(1.5f);
        Assert.False(ads.BannerShown);
    }

    [Fact]
    public void GuardedButtonsDoNothingOverTheUI()
    {
        Build();
        // While the pointer is over the UI, all four calls must leave the action, URLs, rate
        // panel, saved scene, banner, time scale and active scene untouched.
        events.pointerOverUI = true;
        ads.BannerShown = true;
        ui.ClickPlayerAni("2");
        ui.ClickMoreApp("0");
        ui.ShowRatePanel();
        ui.SmallGames();
        Host.Frame();
        Assert.Equal(0, Action());
        Assert.Empty(Application.OpenedURLs);
        Assert.False(ui.RatePanel.activeSelf || PlayerPrefs.HasKey("PreviousScene"));
        Assert.True(ads.BannerShown && Time.timeScale == 1);
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
    }
}
