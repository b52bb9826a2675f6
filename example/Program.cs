using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the host's part: builds the kitchen, runs frames, taps a food as a player would, and
/// prints what changed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.NewScene("KitchenRoom");
        Kitchen kitchen = Kitchen.Build();
        Host.Run(2f);
        Print("before", kitchen);

        GameObject food = kitchen.FoodIn(1);
        Console.WriteLine($"tap on {food.name}");
        EventTrigger.Send(food, EventTriggerType.PointerClick);
        Host.Run(3f);

        Print("after", kitchen);
        Console.WriteLine($"the pet's animator: CloseEat {(kitchen.Pet.GetBool("CloseEat") ? "fired" : "did not fire")}");
    }

    static void Print(string when, Kitchen kitchen)
    {
        Console.WriteLine($"{when}: foods [{string.Join(", ", PlayerPrefsKey.GetCurrentFood())}], hunger {PlayerPrefsKey.GetStateHungerData()}");
    }
}
