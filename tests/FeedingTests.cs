/*
 * Drives a pet-feeding scene built by Kitchen.Build. Foods from the CurrentFood pref appear in
 * slots, and tapping or dragging one to the pet's mouth eats it: one entry leaves the pref, hunger
 * rises and the pet animator's eat flags are set. Entries are stored as name+count+value strings.
 * Without IsFirstInstall cleared, Build starts with the default Cake, Chocolatecake and Burrito
 * entries, as the counts in these tests show. The helpers below choose the pet kind, make food
 * resources draggable, fake pointer events and mouse positions, and read which food each slot
 * shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class FeedingTests : SceneTest
{
    [Fact]
    public void TapFeedsAFoodThatMovesToTheMouth()
    {
        // Cleared so the kitchen uses only the food string set on the next line.
        PlayerPrefsKey.IsFirstInstall = false;
        PlayerPrefs.SetString("CurrentFood", "Cake+1+5|Chocolatecake+1+8|Burrito+1+5");
        Kitchen k = Kitchen.Build();
        Host.Run(2f);
        GameObject food = k.FoodIn(1);
        Assert.Equal("Chocolatecake", food.name);

        // Tapping sends the food toward the mouth's FoodMovePos; it reaches that spot within half
        // a second and is eaten 0.2 s later.
        EventTrigger.Send(food, EventTriggerType.PointerClick);
        Host.Run(0.5f);
        Assert.Equal(k.Mouth.FoodMovePos.position, food.transform.position);
        Host.Run(0.2f);

        Assert.Equal(new[] { "Cake+1+5", "Burrito+1+5" }, PlayerPrefsKey.GetCurrentFood());
        // Hunger rises by the eaten food's third field, 8 here for Chocolatecake+1+8; the later
        // tests reach 55 with the default value of 5.
        Assert.Equal(58, PlayerPrefsKey.GetStateHungerData());
        Assert.True(k.Pet.GetBool("CloseEat"));
        Assert.False(food);
        Host.Run(1f);
        // The freed middle slot refills with the next entry, Burrito.
        Assert.Equal("Burrito", k.FoodIn(1).name);
    }

    [Fact]
    public void TapFeedsThroughTheHandAndEverySlotWaitsTwoSeconds()
    {
        // For a Monkey, a tapped food is first held in the Hand for over a second before it is
        // eaten.
        Kitchen k = Build(PlayerAniController.PlayerType.Monkey);
        GameObject food = k.FoodIn(1), other = k.FoodIn(0);

        Tap(food);
        Host.Run(0.1f);
        Assert.Equal(k.Hand.transform, food.transform.parent);
        Host.Run(1f);
        Assert.True(food);
        Host.Run(0.3f);
        Assert.False(food);
        Assert.Equal(new[] { "Cake+1+5", "Burrito+1+5" }, PlayerPrefsKey.GetCurrentFood());
        Assert.Equal(55, PlayerPrefsKey.GetStateHungerData());
        Assert.True(k.Pet.GetBool("CloseEat"));

        // At 1.8 s after the first tap, a tap on slot 0 only leaves the food in its slot. About a
        // second later, the food fetched again from slot 0 goes to the hand when tapped.
        Host.Run(0.4f);
        Tap(other);
        Host.Run(0.1f);
        Assert.Equal(k.Slots[0].transform, other.transform.parent);
        Host.Run(1f);
        other = k.FoodIn(0);
        Tap(other);
        Host.Run(0.1f);
        Assert.Equal(k.Hand.transform, other.transform.parent);
    }

    [Fact]
    public void DragOverTheMouthFeedsAndDragElsewhereGoesBack()
    {
        Kitchen k = Build(PlayerAniController.PlayerType.Puppy);
        GameObject food = k.FoodIn(1);
        Vector3 start = food.transform.position;

        // Mouse positions are the helper's coordinates times 100. Over the mouth, the pet opens
        // and the food shares its position with the mouth's aim object.
        Send(food, EventTriggerType.BeginDrag);
        Move(food, 0, -1.3f);
        Assert.True(k.Pet.GetBool("Open"));
        Assert.Equal(food.transform.position, k.Mouth.AimControl.transform.position);
        // Moving away switches the animator to CloseNull; ending the drag there puts the food back
        // at its start, and a frame later the aim object is back at AimSetPos.
        Move(food, 2, 0);
        Assert.True(k.Pet.GetBool("CloseNull"));
        Send(food, EventTriggerType.EndDrag);
        Assert.Equal(start, food.transform.position);
        Host.Frame();
        Assert.Equal(k.Mouth.AimSetPos, k.Mouth.AimControl.transform.position);

        // A drop on the mouth eats the food right away, with no travel delay.
        Drop(food, 0, -1.3f);
        Assert.False(food);
        Assert.Equal(new[] { "Cake+1+5", "Burrito+1+5" }, PlayerPrefsKey.GetCurrentFood());
        Assert.Equal(55, PlayerPrefsKey.GetStateHungerData());

        // After ButtonLeft and its half-second slide, a drop far from the mouth returns the food
        // to slot 1's x.
        k.Mouth.ButtonLeft();
        Host.Run(0.5f);
        Drop(food = k.FoodIn(1), 3, 2);
        Assert.Equal(k.Slots[1].transform.position.x, food.transform.position.x);

        // With no mouth in the scene when the food is enabled, a drag still goes back.
        Object.DestroyImmediate(k.Mouth.gameObject);
        food.SetActive(false);
        food.SetActive(true);
        Drop(food, 0, -1.3f);
        Assert.Equal(k.Slots[1].transform.position.x, food.transform.position.x);
    }

    [Fact]
    public void TheCarouselPagesThroughTheFoodsAndWraps()
    {
        Kitchen k = Build(PlayerAniController.PlayerType.Puppy);
        // Three foods fill the three slots, so the paging buttons stay hidden.
        Assert.Equal("Cake Chocolatecake Burrito", Shown(k));
        Assert.False(k.Mouth.buttonleftright.activeSelf);

        // A fourth entry enables paging. ButtonLeft shows Burrito Milk Cake, wrapping past the end
        // of the list, and ButtonRight then shows Milk Cake Chocolatecake.
        PlayerPrefsKey.AddCurrentFood("Milk", 2, 10);
        k.Mouth.ButtonLeft();
        Host.Run(0.5f);
        Assert.Equal("Burrito Milk Cake", Shown(k));
        // The middle slot's count label shows Milk's count of 2, and the add-food button stays
        // hidden while foods remain.
        Assert.Equal("2", k.Mouth.panel_foodcountlist[1].GetComponentInChildren<UILabel>().text);
        Assert.True(k.Mouth.buttonleftright.activeSelf);
        Assert.False(k.Mouth.buttonfoodadd.activeSelf);
        k.Mouth.ButtonRight();
        Host.Run(0.5f);
        Assert.Equal("Milk Cake Chocolatecake", Shown(k));

        // Rebuilding in a new scene reads the pref back unchanged: paging does not reorder the
        // stored entries.
        Host.NewScene();
        Build(PlayerAniController.PlayerType.Puppy);
        Assert.Equal(new[] { "Cake+1+5", "Chocolatecake+1+5", "Burrito+1+5", "Milk+2+10" }, PlayerPrefsKey.GetCurrentFood());
    }

    [Fact]
    public void AFullPetRefusesFood()
    {
        PlayerPrefsKey.SetStateData(PlayerPrefsKey.StateHunger, 100);
        PlayerPrefsKey.AddCurrentFood("SyrupHungry", 1, 0);
        Kitchen k = Build(PlayerAniController.PlayerType.Puppy);
        GameObject food = k.FoodIn(0), syrup = k.FoodIn(1);
        Vector3 start = food.transform.position;

        // Dragging the syrup across the mouth and releasing it elsewhere leaves hunger at 100.
        Send(syrup, EventTriggerType.BeginDrag);
        Move(syrup, 0, -1.3f);
        Move(syrup, 3, 2);
        Send(syrup, EventTriggerType.EndDrag);
        Assert.Equal(100, PlayerPrefsKey.GetStateHungerData());

        // A full pet that is tapped sets Full instead of eating. A later drop on the mouth neither
        // opens it nor keeps the food there, so all four entries remain.
        Tap(food);
        Host.Run(0.7f);
        Assert.True(k.Pet.GetBool("Full"));
        Drop(food, 0, -1.3f);
        Assert.False(k.Pet.GetBool("Open"));
        Assert.Equal(start, food.transform.position);
        Assert.Equal(4, PlayerPrefsKey.GetCurrentFood().Count);
    }

    [Fact]
    public void SyrupsHaveTheirOwnRules()
    {
        PlayerPrefsKey.IsFirstInstall = false;
        // Only the three syrups are stored, because the default foods are not added.
        foreach (string s in new[] { "SyrupHungry", "SyrupRecoverAll", "SyrupEnergy" }) PlayerPrefsKey.AddCurrentFood(s, 1, 0);
        Stats(0, 100, 100, 100);
        PlayerPrefsKey.SetStateData(PlayerPrefsKey.StateClean, 20);
        Kitchen k = Build(PlayerAniController.PlayerType.Puppy);

        // At hunger 0 the hunger syrup is not used up, and with every stat at 100 neither is
        // recover-all; all three entries remain.
        TapAndWait("SyrupHungry");
        Stats(100, 100, 100, 100);
        TapAndWait("SyrupRecoverAll");
        Assert.Equal(3, PlayerPrefsKey.GetCurrentFood().Count);
        // Once happy is 90, recover-all is eaten and sets all four stats and the state's clean
        // value to 100.
        Stats(100, 90, 100, 100);
        TapAndWait("SyrupRecoverAll");
        Assert.Equal(new float[] { 100, 100, 100, 100, 100 }, new[] { PlayerPrefsKey.GetStateHungerData(), PlayerPrefsKey.GetStateHappyData(),
            PlayerPrefsKey.GetStateIntelligenceData(), PlayerPrefsKey.GetStateSleepData(), k.State.PlayerValueClean });
        // With hunger full, the hunger syrup is eaten and sets hunger to 0.
        TapAndWait("SyrupHungry");
        Assert.Equal(0, PlayerPrefsKey.GetStateHungerData());
        Stats(0, 100, 100, 0);
        Assert.False(k.Mouth.buttonfoodadd.activeSelf);
        // The energy syrup fills sleep and leaves hunger at 0. It was the last entry, so every
        // slot empties and the add-food button appears.
        TapAndWait("SyrupEnergy");
        Assert.Equal(100, PlayerPrefsKey.GetStateSleepData());
        Assert.Equal(0, PlayerPrefsKey.GetStateHungerData());
        Assert.Empty(PlayerPrefsKey.GetCurrentFood());
        Assert.Equal("", Shown(k));
        Assert.False(k.Mouth.panel_foodcountlist[0].activeSelf);
        Assert.True(k.Mouth.buttonfoodadd.activeSelf);
    }

    [Fact]
    public void TwoPetKindsPickTheEaterByTheFoodsX()
    {
        PlayerPrefs.SetInt("PlayerType", (int)PlayerAniController.PlayerType.HuskyDog);
        Kitchen k = Kitchen.Build();
        Animator pet2 = k.Mouth.PlayerAnimator2 = new GameObject("Player2").AddComponent<Animator>();
        // The mouth sits at x 1.168, which splits drops between the two animators.
        k.Mouth.transform.position = new Vector3(1.168f, 0, 0);
        Draggable();
        Host.Run(2f);

        // A drop at helper x 1.5, above the mouth's x, feeds the first pet. A drop at 0.8, below
        // it, feeds pet2, which leaves one of the three entries.
        Drop(k.FoodIn(0), 1.5f, -1.436f);
        Assert.True(k.Pet.GetBool("CloseEat"));
        Assert.False(pet2.GetBool("CloseEat"));
        Drop(k.FoodIn(2), 0.8f, -1.436f);
        Assert.True(pet2.GetBool("CloseEat"));
        Assert.Single(PlayerPrefsKey.GetCurrentFood());
    }

    [Fact]
    public void OnlyRealTapsCount()
    {
        Kitchen k = Kitchen.Build();
        // None of these taps feed: the first comes only 1.2 s after building, the second comes
        // while the pointer is over UI, and the third follows a Drag event; all three entries
        // remain.
        Host.Run(1.2f);
        GameObject food = k.FoodIn(1);
        Tap(food);
        Host.Run(0.5f);
        k.Events.pointerOverUI = true;
        Tap(food);
        k.Events.pointerOverUI = false;
        Send(food, EventTriggerType.Drag);
        Tap(food);
        Host.Run(0.7f);
        Assert.Equal(3, PlayerPrefsKey.GetCurrentFood().Count);

        // A plain tap at 2.4 s after building does feed.
        Tap(food);
        Host.Run(0.7f);
        Assert.False(food);
    }

    /// <summary>
    /// Sets the pet kind before building, makes foods draggable, then waits two seconds so the
    /// slots accept taps.
    /// </summary>
    static Kitchen Build(PlayerAniController.PlayerType kind)
    {
        PlayerPrefs.SetInt("PlayerType", (int)kind);
        Kitchen k = Kitchen.Build();
        Draggable();
        Host.Run(2f);
        return k;
    }

    static void Draggable()
    {
        // Adds the drag trigger to each food resource prefab, so foods made from them afterwards
        // accept drag events.
        foreach (string f in Kitchen.Foods) ((GameObject)Resources.Load(f, typeof(GameObject))).AddComponent<TouchMoveFoodTrigger>();
    }

    static void Send(GameObject g, EventTriggerType t) { EventTrigger.Send(g, t); }
    static void Tap(GameObject g) { Send(g, EventTriggerType.PointerClick); }

    static void TapAndWait(string food)
    {
        Tap(GameObject.Find(food));
        Host.Run(2.5f);
    }

    static void Move(GameObject food, float x, float y)
    {
        // The x and y are scaled by 100 into mouse position, and a frame runs so the drag
        // handler's effect is visible to the next assertion.
        Input.mousePosition = new Vector3(x * 100, y * 100, 0);
        Send(food, EventTriggerType.Drag);
        Host.Frame();
    }

    static void Drop(GameObject food, float x, float y)
    {
        // A complete drag at one point, followed by a frame for the drop's result.
        Send(food, EventTriggerType.BeginDrag);
        Move(food, x, y);
        Send(food, EventTriggerType.EndDrag);
        Host.Frame();
    }

    static void Stats(float hunger, float happy, float intelligence, float sleep)
    {
        // Clean is not among these, so tests set it separately.
        PlayerPrefsKey.SetStateData(PlayerPrefsKey.StateHunger, hunger);
        PlayerPrefsKey.SetStateData(PlayerPrefsKey.StateHappy, happy);
        PlayerPrefsKey.SetStateData(PlayerPrefsKey.StateIntelligence, intelligence);
        PlayerPrefsKey.SetStateData(PlayerPrefsKey.StateSleep, sleep);
    }

    static string Shown(Kitchen k)
    {
        // Names of the food under each slot, with empty slots skipped; this is an empty string
        // when every slot is empty.
        return string.Join(" ", k.Slots.Select(s => s.GetComponentInChildren<ClickFoodTrigger>()).Where(c => c).Select(c => c.name));
    }
}
