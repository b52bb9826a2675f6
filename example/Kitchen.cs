/*
 * Builds the kitchen scene entirely in code and returns a Kitchen that holds the pieces a host
 * needs to drive it. Build first makes the camera, the event system and the stat manager, and
 * registers each food prefab. It then makes the pet, the hand and the mouth zone, and wires three
 * food slots to the mouth, the hand and the count panels. The mouth gets the same Slots array and
 * panel array, so the slot order is the order MouseZoon sees. FoodIn reads back whichever food a
 * slot now holds.
 */
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The kitchen as the game's scene holds it, built from the game's classes: the pet with its
/// Animator, the mouth (MouseZoon) with its look target, three food slots under one parent with
/// their reactions, the hand (InteractionSystem), the count panels and buttons, the stats, and the
/// three starter foods registered as resources.
/// </summary>
public class Kitchen
{
    public PlayerStateManager State;
    public Animator Pet;
    public MouseZoon Mouth;
    public ProductFood[] Slots = new ProductFood[3];
    public InteractionSystem Hand;
    public EventSystem Events;

    /// <summary>
    /// RegisterFood makes each of these seven names a "Pickup"-tagged prefab.
    /// </summary>
    public static readonly string[] Foods = { "Cake", "Chocolatecake", "Burrito", "SyrupHungry", "SyrupRecoverAll", "SyrupEnergy", "Milk" };

    public static Kitchen Build()
    {
        var k = new Kitchen();
        // The MainCamera tag is what lets Camera.main find this camera.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        k.Events = new GameObject("EventSystem").AddComponent<EventSystem>();
        // Its Awake sets PlayerStateManager.instance to this component.
        k.State = new GameObject("PlayerStateManager").AddComponent<PlayerStateManager>();
        foreach (string food in Foods) RegisterFood(food);

        var pet = new GameObject("Player");
        k.Pet = pet.AddComponent<Animator>();
        pet.AddComponent<PlayerSoundControl>().EatAudio = new AudioClip { name = "Eat" };
        pet.AddComponent<SkinnedMeshRenderer>();
        k.Hand = new GameObject("InteractionSystem").AddComponent<InteractionSystem>();
        // Each of the four named parts is an InteractionObject parented under the hand.
        foreach (string part in new[] { "Target PivotLeft", "Target PivotRight", "LeftInteraction", "RightInteraction" })
        {
            var g = new GameObject(part);
            g.AddComponent<InteractionObject>();
            g.transform.parent = k.Hand.transform;
        }

        var zone = new GameObject("MouseZoon");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        var move = new GameObject("FoodMovePos");
        move.transform.parent = zone.transform;
        var aim = new GameObject("AimBoxing").AddComponent<AimBoxing>();
        var buttons = new GameObject("Buttons");
        GameObject add = Child("ButtonFoodAdd", buttons), leftRight = Child("ButtonLeftRight", buttons);
        var foods = new GameObject("Foods");
        // The slots sit at local x of i - 1, so slot 0 is at -1, slot 1 at 0 and slot 2 at 1, all
        // at y -4 under this parent.
        foods.transform.position = new Vector3(0, -4, 0);
        var panels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var slot = Child("Slot" + i, foods);
            slot.transform.localPosition = new Vector3(i - 1, 0, 0);
            var reactions = slot.AddComponent<PLayerReactionCollection>();
            // Each slot gets two enter reactions followed by one transfer reaction.
            reactions.reactions = new PlayerReaction[] { ScriptableObject.CreateInstance<PLayerFinalIkEnterReaction>(), ScriptableObject.CreateInstance<PLayerFinalIkEnterReaction>(), ScriptableObject.CreateInstance<PLayerFinalIkTransferReaction>() };
            // Only the second enter reaction is given a 1.5 second delay.
            reactions.reactions[1].delay = 1.5f;
            k.Slots[i] = slot.AddComponent<ProductFood>();
            k.Slots[i].clickreactioncollection = reactions;
            k.Slots[i].move_target = zone.transform;
            k.Slots[i].interactionSystem = k.Hand;
            // Slot 0 uses the left side and slots 1 and 2 use the right.
            k.Slots[i].currentleftorright = i == 0 ? ProductFood.LeftOrRight.left : ProductFood.LeftOrRight.right;
            panels[i] = Child("Panel" + i, buttons);
            // Each panel gets a CurrentCount child that carries a UILabel.
            Child("CurrentCount", panels[i]).AddComponent<UILabel>();
        }

        zone.AddComponent<AudioSource>();
        k.Mouth = zone.AddComponent<MouseZoon>();
        k.Mouth.audiosource = zone.GetComponent<AudioSource>();
        k.Mouth.PlayerAnimator = k.Pet;
        k.Mouth.playerRender = pet.GetComponent<SkinnedMeshRenderer>();
        k.Mouth.FoodMovePos = move.transform;
        k.Mouth.AimControl = aim;
        // Arrays are references, so the mouth and this Kitchen share one Slots array.
        k.Mouth.productfoods = k.Slots;
        k.Mouth.panel_foodcountlist = panels;
        k.Mouth.buttonfoodadd = add;
        k.Mouth.buttonleftright = leftRight;
        return k;
    }

    /// <summary>A food prefab: the tap, the hand's pick-up, what the hand holds, and a collider.</summary>
    static void RegisterFood(string name)
    {
        var food = Resources.Register(name, new GameObject(name) { tag = "Pickup" });
        food.AddComponent<ClickFoodTrigger>().Delay_Time = 0.5f;
        food.AddComponent<DelayRemoveFood>();
        food.AddComponent<InteractionObject>();
        food.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>The food now shown in a slot.</summary>
    public GameObject FoodIn(int slot)
    {
        // This finds the first ClickFoodTrigger on the slot or its children. If the slot holds
        // none, .gameObject is read on null and throws; a slot index outside 0 to 2 throws as
        // well.
        return Slots[slot].GetComponentInChildren<ClickFoodTrigger>().gameObject;
    }
}
