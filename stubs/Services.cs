// Stand-ins for the platform services: the Android native plug-in (notifications, package checks,
// share sheet), Unity Ads, the banner and interstitial manager, and the cross-promotion window.
// Nothing is sent anywhere: what the game asks is kept in lists, and no ad is ready until a
// test's own call says so.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SA.Common.Pattern
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        static T instance;
        public static T Instance
        {
            get
            {
                if (!instance) instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    public readonly List<(string title, string message, int seconds)> Scheduled = new List<(string, string, int)>();
    public void CancelAllLocalNotifications() { Scheduled.Clear(); }
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        Scheduled.Add((title, message, seconds));
        return Scheduled.Count;
    }
}

public class AN_PackageCheckResult
{
    public readonly bool IsSucceeded;
    public AN_PackageCheckResult(bool installed) { IsSucceeded = installed; }
}

/// <summary>Answers package checks from InstalledPackages, which the host sets.</summary>
public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static readonly List<string> InstalledPackages = new List<string>();
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult;
    public void CheckIsPackageInstalled(string packageName)
    {
        OnPackageCheckResult?.Invoke(new AN_PackageCheckResult(InstalledPackages.Contains(packageName)));
    }
}

public static class UM_ShareUtility
{
    public static readonly List<string> Shared = new List<string>();
    public static void ShareMedia(string caption, string message) { Shared.Add(caption + ": " + message); }
}

/// <summary>Banner and interstitial ads: the banner's state is kept; no interstitial is ready unless a test says so.</summary>
public class MobileAdsManager : MonoBehaviour
{
    public static MobileAdsManager main;
    public bool BannerShown;
    public bool InterstitialReady;
    void Awake() { main = this; }
    public void ShowBannerAds(TextAnchor position) { BannerShown = true; }
    public void HideBannerAds() { BannerShown = false; }
    public bool IsInterstitialReady() { return InterstitialReady; }
    /// <summary>The ad closes at once and the scene it was handed loads.</summary>
    public void ShowInterstitialAds(string sceneName)
    {
        InterstitialReady = false;
        SceneManager.LoadScene(sceneName);
    }
    public void OnDestroy() { BannerShown = false; }
}

namespace Area730.CrossPromo
{
    public class CrossPromoController
    {
        public static readonly CrossPromoController Instance = new CrossPromoController();
        public int WindowsShown;
        public void ShowPromoWindow() { WindowsShown++; }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Never ready unless a test sets Ready; a shown video ends with NextResult.</summary>
    public static class Advertisement
    {
        public static bool Ready;
        public static ShowResult NextResult = ShowResult.Finished;
        public static bool IsReady(string placementId) { return Ready; }
        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback?.Invoke(Ready ? NextResult : ShowResult.Failed);
        }
    }
}
