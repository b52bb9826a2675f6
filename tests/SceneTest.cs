using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh scene, fresh PlayerPrefs and the launch's flags.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.NewScene();
        PlayerPrefs.DeleteAll();
        PlayerPrefsKey.PlayerIsSleep = PlayerPrefsKey.IsShowAdsBefore = PlayerPrefsKey.IsShowNativeMore = PlayerPrefsKey.IsFirstMore = false;
        PlayerPrefsKey.IsFirstLoad = true;
        PlayerPrefsKey.changeRoomShowAdsNumber = 0;
        Advertisement.Ready = false;
        Advertisement.NextResult = ShowResult.Finished;
        Application.OpenedURLs.Clear();
        Application.QuitCalled = false;
        Application.productName = "Pet";
        UM_ShareUtility.Shared.Clear();
        AndroidNativeUtility.InstalledPackages.Clear();
    }

    protected static T Make<T>(string name = null) where T : Component, new()
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }
}
