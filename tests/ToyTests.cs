/*
 * Tests throwing toys in the outdoor scene. Build makes a pet with an animator, a repeat state
 * machine, a behavior tree, an idle position and a CanDragPlayer that owns five item buttons and a
 * hidden progress bar. It also makes a MoveItemDog holding five inactive toys, with move times
 * from 1 to 3 seconds. ClickAniButton with n from 1 to 5 throws toy n, hiding its button, stopping
 * the tree and moving the pet to the idle position until the toy lands back. The tests also check
 * that leaving the outdoor stops the toy in play, that only one toy flies at a time, and that
 * repeated lightning throws add less happiness.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class ToyTests : SceneTest
{
    PlayerAniController pet;
    CanDragPlayer drag;
    MoveItemDog dog;
    MoveItem[] toys;

    // The pet with its toy buttons "Item1"…"Item5" and progress, and the outdoor's MoveItemDog with the five toys.
    void Build()
    {
        Make<PlayerStateManager>();
        pet = Make<PlayerAniController>("Pet");
        pet.PlayerAni = pet.gameObject.AddComponent<Animator>();
        pet.repeatSet = pet.gameObject.AddComponent<RepeatStateMachine>();
        pet.PlayerTree = pet.gameObject.AddComponent<BehaviorTree>();
        pet.IdlePos = new GameObject().transform;
        pet.IdlePos.position = new Vector3(1, 0, 2);
        drag = pet.gameObject.AddComponent<CanDragPlayer>();
        drag.ButtonRoot = new GameObject().transform;
        for (int n = 1; n <= 5; n++) new GameObject("Item" + n).transform.parent = drag.ButtonRoot;
        (drag.Progress = new GameObject()).SetActive(false);
        drag.ProgressBar = new GameObject().transform;
        dog = Make<MoveItemDog>();
        dog.playerControl = pet;
        // The ball is shared by the pet and the dog, while the other four toys belong to the dog
        // only.
        toys = new MoveItem[] { dog.FrisBeeControl = Toy<MoveItemFrisBee>(), dog.BoneControl = Toy<MoveItemBone>(),
            dog.TornadoControl = Toy<MoveItemTornado>(), pet.BallControl = dog.BallControl = Toy<MoveItemBall>(),
            dog.LightingControl = Toy<MoveItemLighting>() };
        // Move times are 1, 1.5, 2, 2.5 and 3 seconds for toys 1 to 5.
        for (int i = 0; i < 5; i++) toys[i].MoveTime = 1 + i * 0.5f;
        Host.Frame();
    }

    T Toy<T>() where T : MoveItem, new()
    {
        var t = Make<T>();
        t.ItemDog = dog;
        t.Player = pet.transform;
        t.gameObject.SetActive(false);
        return t;
    }

    bool Button(int n) { return drag.ButtonRoot.Find("Item" + n).gameObject.activeSelf; }
    static void Near(Vector3 a, Vector3 b, float d) { Assert.InRange(Vector3.Distance(a, b), 0, d); }

    [Fact]
    public void EachToyIsThrownAndComesBack()
    {
        Build();
        // Button 6 throws nothing, so the tree stays on and the state stays Idle.
        pet.ClickAniButton("6");
        Assert.True(pet.PlayerTree.enabled);
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, pet.repeatSet.currentState);
        for (int n = 1; n <= 5; n++)
        {
            MoveItem toy = toys[n - 1];
            // The pet is moved away first so that snapping it to IdlePos can be seen.
            pet.transform.position = new Vector3(5, 0, 0);
            pet.ClickAniButton(n.ToString());
            Assert.True(toy.gameObject.activeSelf);
            Assert.False(Button(n));
            // Only toys 3 to 5 are expected to show the progress bar.
            Assert.Equal(n >= 3, drag.Progress.activeSelf);
            Assert.False(pet.PlayerTree.enabled);
            Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, pet.repeatSet.currentState);
            Assert.Equal(pet.IdlePos.position, pet.transform.position);

            Host.Frame();
            Near(pet.IdlePos.position, toy.transform.position, 0.3f);
            Host.Run(toy.MoveTime / 2);
            Assert.True(toy.IsMove);
            // Halfway through the move, the bar's x scale should be near half.
            if (n >= 3) Assert.InRange(drag.ProgressBar.localScale.x, 0.4f, 0.6f);
            Host.Run(toy.MoveTime / 2 + 0.1f);
            // After the full move time plus 0.1, the toy rests at IdlePos plus its MoveOffset, and
            // the pet's button, tree and Idle state return.
            Near(pet.IdlePos.position + toy.MoveOffset, toy.transform.position, 0.01f);
            Assert.False(toy.gameObject.activeSelf || toy.IsMove || drag.Progress.activeSelf);
            Assert.True(Button(n) && pet.PlayerTree.enabled);
            Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, pet.repeatSet.currentState);
        }
    }

    [Fact]
    public void LeavingTheOutdoorStopsTheToyInPlay()
    {
        Build();
        for (int n = 1; n <= 5; n++)
        {
            dog.enabled = true;
            pet.ClickAniButton(n.ToString());
            Host.Run(1f);
            // Disabling the dog mid-flight must freeze the toy where it is, hide it and give back
            // the button and the tree.
            dog.enabled = false;
            Vector3 at = toys[n - 1].transform.position;
            Host.Run(0.5f);
            Assert.Equal(at, toys[n - 1].transform.position);
            Assert.False(toys[n - 1].IsMove || toys[n - 1].gameObject.activeSelf || pet.IsMoveBall || drag.Progress.activeSelf);
            Assert.True(Button(n) && pet.PlayerTree.enabled);
            Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, pet.repeatSet.currentState);
        }
    }

    [Fact]
    public void OneToyAtATime()
    {
        Build();
        pet.ClickAniButton("1");
        Host.Run(0.5f);
        // Half a second into the first one-second throw, a second throw is ignored.
        pet.ClickAniButton("2");
        Assert.False(toys[1].gameObject.activeSelf);
        Host.Run(1f);
        Assert.False(toys[0].gameObject.activeSelf);
        Assert.True(Button(1) && Button(2) && pet.PlayerTree.enabled);
    }

    [Fact]
    public void LightningThrownAgainAddsLessHappiness()
    {
        Build();
        // Clicks come half a second apart, and each is expected to add one less happiness point:
        // 5, then 4, down to 0.
        foreach (int add in new[] { 5, 4, 3, 2, 1, 0 })
        {
            float before = PlayerPrefsKey.GetStateHappyData();
            pet.ClickAniButton("5");
            Assert.Equal(before + add, PlayerPrefsKey.GetStateHappyData());
            Host.Run(0.5f);
        }
    }
}
