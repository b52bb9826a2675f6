using UnityEngine;

/// <summary>
/// What the pet's repeating behaviour is doing now.
/// </summary>
public class RepeatStateMachine : MonoBehaviour
{
    public enum AnimalsStates
    {
        Idle,
        Stop,
        PlayAction
    }

    public AnimalsStates currentState;
}
