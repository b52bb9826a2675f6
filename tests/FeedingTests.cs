using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class FeedingTests : SceneTest
{
    [Fact]
    public void TapFeedsAFoodThatMovesToTheMouth()
    {
        Kitchen k = Kitchen.Build();
        Host.Run(2f);
        GameObject food = k.FoodIn(1);
        Assert.Equal("Chocolatecake", food.name);

        EventTrigger.Send(food, EventTriggerType.PointerClick);
        Host.Run(0.5f);
        Assert.Equal(k.Mouth.FoodMovePos.position, food.transform.position);
        Host.Run(0.2f);

        Assert.Equal(new[] { "Cake+1+5", "Burrito+1+5" }, PlayerPrefsKey.GetCurrentFood());
        Assert.Equal(55, PlayerPrefsKey.GetStateHungerData());
        Assert.True(k.Pet.GetBool("CloseEat"));
        Assert.False(food);
        Host.Run(1f);
        Assert.Equal("Burrito", k.FoodIn(1).name);
    }
}
