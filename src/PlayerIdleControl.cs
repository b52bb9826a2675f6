/*
 * Reacts to an integer idle callback by playing a clip, setting the animator's IdleType to a
 * random value, or both, depending on CurrentType. Each type listens for its own callback values,
 * and some also switch Repeat to PlayAction when that component is assigned. Puppy and Dog
 * callbacks whose value does not match fall through the chain to the final else.
 */
using UnityEngine;

public class PlayerIdleControl : MonoBehaviour {

    public  RepeatStateMachine      Repeat;
    public  Animator                PlayerAnimator;
    public  AudioSource             AudioSet;
    public  AudioClip               Idle2;
    public  AudioClip[]             IdleClip;
    public  PlayerAniController.PlayerType CurrentType;


    public int IdleLength = 3;

    public void IdleCallBack(int IdleType)
    {
        // Random.Range with ints excludes the upper bound, so with IdleLength 3 the result is 0, 1
        // or 2, giving IdleType 2 to 4 with the +2 offset or 1 to 3 with +1.
        int maxNum = UnityEngine.Random.Range(0, IdleLength);

        // A Puppy callback other than 2 fails this test and, passing the type checks below, ends
        // in the final else.
        if (IdleType == 2 && CurrentType == PlayerAniController.PlayerType.Puppy)
        {
            if (Repeat != null)
            {
                Repeat.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
            }

            AudioSet.clip = Idle2;
            AudioSet.Play();
            PlayerAnimator.SetInteger("IdleType", maxNum + 2);
        }
        else if (CurrentType == PlayerAniController.PlayerType.Dinosaur) {
            if (IdleType == 5)
            {
                if (Repeat != null)
                {
                    Repeat.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
                }

                AudioSet.clip = Idle2;
                AudioSet.Play();
            }
            else if (IdleType == 1)
            {
                PlayerAnimator.SetInteger("IdleType", maxNum + 2);
            }
        }
        else if (IdleType == 1 && CurrentType == PlayerAniController.PlayerType.Dog)
        {
            if (Repeat != null)
            {
                Repeat.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
            }

            AudioSet.clip = Idle2;
            AudioSet.Play();
        }
        else if (CurrentType == PlayerAniController.PlayerType.Rabbit)
        {
            // Rabbit ignores the callback value and sets a random IdleType on every call.
            PlayerAnimator.SetInteger("IdleType", maxNum + 1);
        }
        else if (CurrentType == PlayerAniController.PlayerType.HuskyDog)
        {
            if (IdleType == 1)
            {
                PlayerAnimator.SetInteger("IdleType", maxNum + 1);
            }
            else if (IdleType == 4)
            {
                // HuskyDog, PuppyAndChick and Basset read IdleClip[0] and IdleClip[1], so the
                // array needs at least two clips for them.
                AudioSet.clip = IdleClip[0];
                AudioSet.Play();
            }
            else if (IdleType == 7)
            {
                AudioSet.clip = IdleClip[1];
                AudioSet.Play();
            }
        }
        else if (CurrentType == PlayerAniController.PlayerType.PuppyAndChick)
        {
            if (IdleType == 1)
            {
                PlayerAnimator.SetInteger("IdleType", maxNum + 1);
            }
            else if (IdleType == 4)
            {
                AudioSet.clip = IdleClip[0];
                AudioSet.Play();
            }
            else if (IdleType == 7)
            {
                AudioSet.clip = IdleClip[1];
                AudioSet.Play();
            }
            else if (IdleType == 10)
            {
                AudioSet.clip = Idle2;
                AudioSet.Play();
            }
        }
        else if (CurrentType == PlayerAniController.PlayerType.Basset)
        {
            if (IdleType == 1)
            {
                PlayerAnimator.SetInteger("IdleType", maxNum + 1);
            }
            else if (IdleType == 4)
            {
                AudioSet.clip = IdleClip[0];
                AudioSet.Play();
            }
            else if (IdleType == 7)
            {
                AudioSet.clip = IdleClip[1];
                AudioSet.Play();
            }
            else if (IdleType == 10)
            {
                AudioSet.clip = Idle2;
                AudioSet.Play();
            }
        }
        else
            PlayerAnimator.SetInteger("IdleType", maxNum + 2);
    }
}
