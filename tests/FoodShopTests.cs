/*
 * Checks buying in the food shop: tests set coins and stored foods through PlayerPrefsKey, stock a
 * Food, tap it with PointerDown or call ButtonBuy, then read coins, CurrentFood entries, the
 * SnapFood label and the buy sound. The constructor wires one shop with an ad point, a hidden
 * SnapFood label and a Milk count label, plus a sound manager with a source and buy clip. Ordinary
 * foods buy on tap, free foods need a finished video while the ad point shows, and special foods
 * buy only through ButtonBuy.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using Xunit;

public class FoodShopTests : SceneTest
{
    readonly UIFoodShop shop;
    readonly SoundsManager sounds;
    readonly UILabel milkLabel;
    readonly EventSystem ui;

    public FoodShopTests()
    {
        ui = Make<EventSystem>();
        shop = Make<UIFoodShop>();
        Make<UIHUD>().FoodShop = shop;
        shop.AdsFoodPoint = new GameObject("AdsFoodPoint");
        shop.SnapFood = Make<UILabel>("SnapFood");
        shop.SnapFood.gameObject.SetActive(false);
        shop.SpecialFoodNum = new[] { milkLabel = Make<UILabel>("Milk") };
        sounds = Make<SoundsManager>();
        sounds.SoundSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.BuyFoodClip = new AudioClip();
    }

    /// <summary>
    /// The object stays inactive while Coin and the flags are set, so they are in place before its
    /// enable-time setup runs. EatValueAdd 7 becomes the third field of each stored entry.
    /// </summary>
    static Food Stock(string name, int coin, bool special = false, bool free = false)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        Food f = g.AddComponent<Food>();
        f.Coin = coin;
        f.IsSpecialFood = special;
        f.IsFreeFood = free;
        f.EatValueAdd = 7;
        g.SetActive(true);
        Host.Frame();
        return f;
    }

    static void Tap(Food f) { EventTrigger.Send(f.gameObject, EventTriggerType.PointerDown); }
    static string[] Foods() { return PlayerPrefsKey.GetCurrentFood().ToArray(); }
    static int Coins() { return PlayerPrefsKey.GetGameCoins(); }
    bool Snapped() { return shop.SnapFood.gameObject.activeSelf; }
    /// <summary>
    /// True only while the source is playing the buy clip specifically.
    /// </summary>
    bool BuySoundPlayed() { return sounds.SoundSource.isPlaying && sounds.SoundSource.clip == sounds.BuyFoodClip; }

    [Fact]
    public void TapBuysWithEnoughCoinsAndButtonBuyBuysWithoutTheSnap()
    {
        // With 10 coins and a cost of 4, a tap buys one, leaving 6, and shows SnapFood with the
        // food's name.
        PlayerPrefsKey.AddGameCoins(10);
        Food cake = Stock("Cake", 4);
        Tap(cake);
        Assert.Equal(6, Coins());
        Assert.Equal(new[] { "Cake+1+7" }, Foods());
        Assert.True(BuySoundPlayed());
        Assert.True(Snapped());
        Assert.Equal("Cake", shop.SnapFood.text);

        shop.SnapFood.gameObject.SetActive(false);
        // ButtonBuy buys again without showing the snap: 2 coins remain and the count becomes 2.
        cake.ButtonBuy();
        Assert.Equal(2, Coins());
        Assert.Equal(new[] { "Cake+2+7" }, Foods());
        Assert.False(Snapped());

        // At 2 coins neither path buys, and nothing changes.
        Tap(cake);
        cake.ButtonBuy();
        Assert.Equal(2, Coins());
        Assert.Equal(new[] { "Cake+2+7" }, Foods());
        Assert.False(Snapped());
    }

    [Fact]
    public void FreeFoodComesOnlyFromAFinishedVideoWhileTheAdPointShows()
    {
        PlayerPrefsKey.AddGameCoins(10);
        Food bone = Stock("Bone", 5, free: true);
        // Nothing is given while no ad is ready, or when the ad is skipped or fails, and neither
        // the snap nor a sound appears.
        Tap(bone);
        Advertisement.Ready = true;
        Advertisement.NextResult = ShowResult.Skipped;
        Tap(bone);
        Advertisement.NextResult = ShowResult.Failed;
        Tap(bone);
        Assert.Empty(Foods());
        Assert.False(Snapped() || sounds.SoundSource.isPlaying);

        Advertisement.NextResult = ShowResult.Finished;
        // A finished video gives the bone without spending coins.
        Tap(bone);
        Assert.Equal(new[] { "Bone+1+7" }, Foods());
        Assert.Equal(10, Coins());
        Assert.True(Snapped() && BuySoundPlayed());

        // With the ad point hidden, the bone sells for its 5 coins like ordinary food.
        shop.AdsFoodPoint.SetActive(false);
        Tap(bone);
        Assert.Equal(new[] { "Bone+2+7" }, Foods());
        Assert.Equal(5, Coins());
    }

    [Fact]
    public void SpecialFoodIsBoughtByItsButtonOnlyAndItsLabelFollowsTheCount()
    {
        PlayerPrefsKey.AddGameCoins(10);
        PlayerPrefsKey.AddCurrentFood("Milk", 2, 7);
        Food milk = Stock("Milk", 3, special: true);
        // Stocking the special food shows its stored count of 2 in the label.
        Assert.Equal("2", milkLabel.text);

        // A tap does not buy special food.
        Tap(milk);
        Assert.Equal(10, Coins());
        Assert.Equal("2", milkLabel.text);

        // ButtonBuy spends 3 of the 10 coins, bumps the entry to 3, and updates the label.
        milk.ButtonBuy();
        Assert.Equal(7, Coins());
        Assert.Equal(new[] { "Milk+3+7" }, Foods());
        Assert.Equal("3", milkLabel.text);
    }

    [Fact]
    public void TapsOverTheUIAreIgnoredAndACoinOfZeroAlwaysBuys()
    {
        Food cake = Stock("Cake", 0);
        // A tap over the UI is ignored. With no coins, a tap still buys a food that costs 0.
        ui.pointerOverUI = true;
        Tap(cake);
        Assert.Empty(Foods());

        ui.pointerOverUI = false;
        Tap(cake);
        Assert.Equal(new[] { "Cake+1+7" }, Foods());
        Assert.Equal(0, Coins());
    }
}
