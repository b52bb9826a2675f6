/*
 * Handles a food item that the player buys by pressing on it. Start attaches a pointer-down
 * trigger that calls Click. Click ignores special foods and presses over UI. A free food, while
 * the shop's ad point is shown, plays a rewarded video instead of charging coins. Otherwise, if
 * the player has enough coins, the coins are taken, one unit of this food is stored under the
 * object's name, and a copy is snapped in the shop. HandleShowResult grants the same unit after a
 * finished ad, with no coin charge.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Security.Cryptography;
using UnityEngine.Advertisements;

public class Food : MonoBehaviour {

	public int Coin;
	public bool IsSpecialFood;
	public bool IsFreeFood;

	private string FoodName = string.Empty;
	public float EatValueAdd = 5f;

	void Awake()
	{
		// The object's name is the key that purchases are stored under, so renaming the object
		// changes which food count grows.
		FoodName = gameObject.name;

		InitLableValue();
	}

	// Use this for initialization
	void Start () {
		EventTrigger.Entry _entry = new EventTrigger.Entry();
		_entry.eventID = EventTriggerType.PointerDown;
		_entry.callback.AddListener(Click);
		// The trigger is added at runtime, so the object needs no EventTrigger set up in the
		// scene.
		EventTrigger _eventtrigger = gameObject.AddComponent<EventTrigger>();
		_eventtrigger.triggers.Add(_entry);
	}

	private void Click(BaseEventData _data)
	{
		if(IsSpecialFood)
			return;
		if(PlayerPrefsKey.IsMouseOverUI)
			return;

		// Free food returns here even when no ad is ready, so it can never fall through to a coin
		// purchase while the ad point is active.
		if(IsFreeFood && UIFoodShop.instance.AdsFoodPoint.activeSelf)
		{
			if(Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			}
			return;
		}

		// With exactly the price in coins the purchase goes ahead, since only fewer coins than
		// Coin blocks it; for example, 10 coins against a Coin of 10 leaves 0.
		if(PlayerPrefsKey.GetGameCoins() < Coin)
			return;
		BuyFood();
		if(UIHUD.instance.FoodShop)
		{
			UIHUD.instance.FoodShop.AddSnapFood(gameObject);
		}
	}

	public void ButtonBuy()
	{
		if(PlayerPrefsKey.GetGameCoins() < Coin)
			return;

		BuyFood();
	}

	private void BuyFood()
	{
		//添加音效
		SoundsManager.Instance.BuyFoodClick();

		PlayerPrefsKey.AddGameCoins(-Coin);
		PlayerPrefsKey.AddCurrentFood(FoodName,1,EatValueAdd);
		
		InitLableValue();
	}

	private void InitLableValue()
	{
		// Only special foods refresh the shop's special-food count, and only when the HUD has a
		// food shop.
		if(IsSpecialFood && UIHUD.instance.FoodShop)
		{
			UIHUD.instance.FoodShop.ChangeSpecialFoodNum();
		}
	}

	private void HandleShowResult (ShowResult result) {
		switch (result) {
		// Only a fully watched ad grants food; a skipped or failed ad only logs.
		case ShowResult.Finished:
			if(UIHUD.instance.FoodShop)
			{
				UIHUD.instance.FoodShop.AddSnapFood(gameObject);
			}
			SoundsManager.Instance.BuyFoodClick();
			PlayerPrefsKey.AddCurrentFood(FoodName,1,EatValueAdd);
			InitLableValue();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
