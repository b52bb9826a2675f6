/*
 * Links a player animation controller to five thrown-item controllers and a drag-button UI. Start
 * subscribes to the controller's MoveComplete event. Codes 1 to 5 start the matching item, hide
 * its button and pause the player's behavior tree and repeat state. MoveItemEnd restores the
 * button, idle state and tree. MoveType records the last item started, so MoveItemEnd and
 * OnDisable know which button to show or which item to stop.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class MoveItemDog : MonoBehaviour
{

    [Header("Player")]
    public PlayerAniController playerControl;

    public MoveItemFrisBee FrisBeeControl;
    public MoveItemBone BoneControl;
    public MoveItemTornado TornadoControl;
    public MoveItemBall BallControl;
    public MoveItemLighting LightingControl;
    /// <summary>
    /// Counts re-throws of item 5 while it is still moving; it is reset to 0 on each first throw.
    /// </summary>
    int LightingNumber;

    public CanDragPlayer DragSet;
    /// <summary>
    /// 0 until an item has been started; values 1 to 5 follow the field order of the five item
    /// controllers above.
    /// </summary>
    int MoveType = 0;

    void OnEnable()
    {
        // A scene CanDragPlayer is looked up only when none was assigned in the inspector.
        if (DragSet == null)
        {
            DragSet = GameObject.FindObjectOfType<CanDragPlayer>();
        }
    }

    void OnDisable()
    {
        if (playerControl != null && playerControl.repeatSet !=null)
        {
            playerControl.IsMoveBall = false;
            playerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
        }

        // Only the item recorded in MoveType is stopped; with MoveType still 0, no item is.
        if (MoveType == 1 && FrisBeeControl != null)
        {
            FrisBeeControl.Stop();
        }
        else if (MoveType == 2 && BoneControl != null)
        {
            BoneControl.Stop();
        }
        else if (MoveType == 3 && TornadoControl != null)
        {
            TornadoControl.Stop();
        }
        else if (MoveType == 4 && BallControl != null)
        {
            BallControl.Stop();
        }
        else if (MoveType == 5 && LightingControl != null)
        {
            LightingControl.Stop();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Both subscriptions are removed again in OnDestroy.
        playerControl.MoveComplete += HandleMoveComplete;

        playerControl.DragEvent += OnDrag;
    }

    void HandleMoveComplete(object sender, int e)
    {
        if (e == 1)
        {
            MoveType = 1;
            FrisBeeControl.StartMove();
            DragSet.HideButton("Item1");
        }
        else if (e == 2)
        {
            MoveType = 2;
            BoneControl.StartMove();
            DragSet.HideButton("Item2");
        }
        else if (e == 3)
        {
            MoveType = 3;
            TornadoControl.StartMove();
            DragSet.HideButton("Item3");
            DragSet.ShowProgerss();
        }
        else if (e == 4)
        {
            MoveType = 4;
            BallControl.StartMove();
            DragSet.HideButton("Item4");
            DragSet.ShowProgerss();
        }
        else if (e == 5)
        {
            MoveType = 5;
            if (!LightingControl.IsMove)//第一次丢
            {
                LightingNumber = 0;
                DragSet.HideButton("Item5");
                DragSet.ShowProgerss();
                playerControl.AddPlayerStateValue(5);
            }
            else
            {
                // Re-throws add a shrinking amount: the first throw adds 5, then LightingNumber 1
                // adds 4, 2 adds 3, and from LightingNumber 5 on t is 0 or less, so nothing is
                // added.
                LightingNumber++;
                int t = 5 - LightingNumber;
                if (t > 0)
                {
                    playerControl.AddPlayerStateValue(t);
                }
            }

            
            LightingControl.StartMove();
        }

        if (e >= 1 && e <= 5)
        {
            // IsMove is read here after StartMove has run, so it gives the item's state after
            // starting, not the state tested before the throw.
            if (e == 5 && LightingControl.IsMove)
            {
                playerControl.IsMoveBall = true;

            }
            else
            {
                if (playerControl.PlayerTree != null) playerControl.PlayerTree.DisableBehavior();
                playerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
                playerControl.IsMoveBall = true;

                playerControl.ResetPlayerIdlePos();
            }
            
        }
    }

    /// <summary>
    /// MoveType is not reset here, so a later OnDisable still calls Stop on the last item used.
    /// </summary>
    public void MoveItemEnd()
    {
        if (MoveType == 1)
        {
             DragSet.ShowButton("Item1");
        }
        else if (MoveType == 2)
        {
             DragSet.ShowButton("Item2");
        }
        else if (MoveType == 3)
        {
             DragSet.ShowButton("Item3");
        }
        else if (MoveType == 4)
        {
            DragSet.ShowButton("Item4");
        }
        else if (MoveType == 5)
        {
            DragSet.ShowButton("Item5");
        }

        playerControl.IsMoveBall = false;
        playerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
        if (playerControl.PlayerTree != null) playerControl.PlayerTree.EnableBehavior();

        DragSet.HideProgerss();
    }

    /// <summary>
    /// These three methods pass calls straight through to DragSet.
    /// </summary>
    public void HideProgress()
    {
        DragSet.HideProgerss();
    }

    public void HideSpecialButton(string ButtonName)
    {
        DragSet.HideButton(ButtonName);
    }

    public void SetProgress(float value)
    {
        DragSet.SetProgress(value);
    }

    private void OnDrag(object sender, int e)
    {
        if (e == 1)
        {
        }
    }

    void OnDestroy()
    {
        // The null guard lets destruction go ahead when no controller was ever assigned.
        if (playerControl != null)
        {
            playerControl.MoveComplete -= HandleMoveComplete;
            playerControl.DragEvent -= OnDrag;
        }

    }

}
