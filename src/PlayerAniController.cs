using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using RootMotion.FinalIK;

/// <summary>
/// Plays the pet's actions and tells the toys and the drag about them.
/// </summary>
public class PlayerAniController : MonoBehaviour
{
    public enum PlayerType
    {
        Cat,
        Bird,
        Sheep,
        Unicorn,
        Puppy,
        Dog,
        Tiger,
        Monkey,
        Mouse,
        Snake,
        Parrot,
        Calf,
        Basset,
        Pig,
        HuskyDog,
        PuppyAndChick,
        Dinosaur,
        Rabbit,
        Dragon,
        Pony
    }

    /// <summary>
    /// Raised with the number of the action just played; 1 to 5 are the toys.
    /// </summary>
    public event EventHandler<int> MoveComplete;
    /// <summary>
    /// Raised with 1 when a drag of the pet starts and 0 when it ends.
    /// </summary>
    public event EventHandler<int> DragEvent;

    public Animator PlayerAni;
    public RepeatStateMachine repeatSet;
    public BehaviorTree PlayerTree;
    public Transform IdlePos;
    public MoveItemBall BallControl;
    [HideInInspector]
    public bool IsMoveBall;
    int toy_thrown;

    /// <summary>
    /// Plays the action. While a toy is in play (IsMoveBall), a throw of another toy (1 to 5) does
    /// nothing; the lightning may be thrown again.
    /// </summary>
    public void ClickAniButton(string _name)
    {
        int _action = int.Parse(_name);
        if (_action >= 1 && _action <= 5)
        {
            if (IsMoveBall && !(_action == 5 && toy_thrown == 5))
                return;
            toy_thrown = _action;
        }
        PlayerAni.SetInteger("ActionType", _action);
        if (MoveComplete != null)
        {
            MoveComplete(this, _action);
        }
    }

    public void AddPlayerStateValue(int _value)
    {
        if (PlayerStateManager.instance)
        {
            PlayerStateManager.instance.ChangeValueHappy(_value, true);
        }
    }

    public void ResetPlayerIdlePos()
    {
        transform.position = IdlePos.position;
        transform.rotation = IdlePos.rotation;
    }

    /// <summary>
    /// Brings the ball back and ends its move.
    /// </summary>
    public void ResetBall()
    {
        if (BallControl.IsMove)
        {
            BallControl.Stop();
        }
    }

    /// <summary>
    /// Lets the body go where it is dragged: the look IK lets go of its target.
    /// </summary>
    public void IkCall()
    {
        AimIK _aim = PlayerAni.GetComponent<AimIK>();
        if (_aim)
        {
            _aim.enabled = false;
        }
    }

    /// <summary>
    /// When the drag ends, the look IK that IkCall let go of looks again.
    /// </summary>
    public void SetDragState(bool _isdrag)
    {
        AimIK _aim = PlayerAni.GetComponent<AimIK>();
        if (!_isdrag && _aim)
        {
            _aim.enabled = true;
        }
        if (DragEvent != null)
        {
            DragEvent(this, _isdrag ? 1 : 0);
        }
    }
}
