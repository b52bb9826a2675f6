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
        toys = new MoveItem[] { dog.FrisBeeControl = Toy<MoveItemFrisBee>(), dog.BoneControl = Toy<MoveItemBone>(),
            dog.TornadoControl = Toy<MoveItemTornado>(), pet.BallControl = dog.BallControl = Toy<MoveItemBall>(),
            dog.LightingControl = Toy<MoveItemLighting>() };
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

    [Fact]
    public void EachToyIsThrownAndComesBack()
    {
        Build();
        pet.ClickAniButton("6");
        Assert.True(pet.PlayerTree.enabled);
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, pet.repeatSet.currentState);
        for (int n = 1; n <= 5; n++)
        {
            MoveItem toy = toys[n - 1];
            pet.transform.position = new Vector3(5, 0, 0);
            pet.ClickAniButton(n.ToString());
            Assert.True(toy.gameObject.activeSelf);
            Assert.False(Button(n));
            Assert.Equal(n >= 3, drag.Progress.activeSelf);
            Assert.False(pet.PlayerTree.enabled);
            Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, pet.repeatSet.currentState);
            Assert.Equal(pet.IdlePos.position, pet.transform.position);

            Host.Run(1.5f);
            Assert.True(toy.IsMove);
            Assert.NotEqual(pet.transform.position, toy.transform.position);
            if (n >= 3) Assert.InRange(drag.ProgressBar.localScale.x, 0.4f, 0.6f);
            Host.Run(1.6f);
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
            dog.enabled = false;
            Assert.False(toys[n - 1].IsMove || toys[n - 1].gameObject.activeSelf || pet.IsMoveBall);
            Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, pet.repeatSet.currentState);
        }
    }

    [Fact]
    public void LightningThrownAgainAddsLessHappiness()
    {
        Build();
        foreach (int add in new[] { 5, 4, 3, 2, 1, 0 })
        {
            float before = PlayerPrefsKey.GetStateHappyData();
            pet.ClickAniButton("5");
            Assert.Equal(before + add, PlayerPrefsKey.GetStateHappyData());
            Host.Run(0.5f);
        }
    }
}
