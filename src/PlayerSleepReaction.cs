/*
 * Toggles the pet between sleeping and awake. Each ImmediateReaction flips the saved sleep flag,
 * notifies PlayerStateManager, plays _clip and then applies the new state through
 * PlayerSleepChange. SpecificInit also calls PlayerSleepChange, so the visuals match the saved
 * flag at startup. Applying a state switches eye blinking, the Animator "Sleep" bool on one or two
 * animators, and the hidebg and zzzz objects. SleepSet adds a per-type change: a blend shape
 * weight of 100 or 0, or, for Cat, Bird, Parrot and Unicorn, a call to a separate sleep component.
 */
using UnityEngine;
using CrazyMinnow.SALSA;

public class PlayerSleepReaction : PlayerReaction
{
    public SkinnedMeshRenderer skinnedmeshrender;
    public SkinnedMeshRenderer skinnedmeshrender2;
    public Animator PlayerAni;
    public Animator PlayerAni2;
    public RandomEyes3D randomEyes3D;
    public RandomEyes3D randomEyes3D2;
    /// <summary>
    /// Picks the SleepSet branch and decides whether PlayerAni2 is driven; it is set on the asset,
    /// not read from the saved player type.
    /// </summary>
    public PlayerAniController.PlayerType CurrentType;
    public GameObject hidebg;
    public GameObject zzzz;
    public AudioClip _clip;
    public AudioClip _clipsleep;

    /// <summary>
    /// 指定初始化
    /// </summary>
    protected override void SpecificInit()
    {
        base.SpecificInit();

        PlayerSleepChange();
    }

    protected override void ImmediateReaction()
    {

        // Reads the stored flag and writes its negation, so two runs return to the starting state.
        if (PlayerPrefsKey.GetStatePLayerIsSleepData() == true)
        {
            PlayerPrefsKey.SetStatePLayerIsSleepData(false);
        }
        else
        {
            PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        }

        // Notified after the flag is written, so it is called with the new value already saved.
        if (PlayerStateManager.instance)
        {
            PlayerStateManager.instance.ChangePlayerIsSleep();
        }

        // When entering sleep with _clipsleep set, PlayerSleepChange moves the same AudioSource to
        // _clipsleep within this call, so _clip is heard only on waking.
        if (_clip && audiosource)
        {
            audiosource.clip = _clip;
            audiosource.Play();
        }

        PlayerSleepChange();
    }

    private void PlayerSleepChange()
    {
        if (PlayerPrefsKey.GetStatePLayerIsSleepData() == true)
        {
            //enter sleep  
            if (randomEyes3D != null)
            {
                randomEyes3D.SetBlink(false);
            }

            if (randomEyes3D2 != null)
            {
                randomEyes3D2.SetBlink(false);
            }

            // Only skinnedmeshrender is checked here; SleepSet also uses skinnedmeshrender2 for
            // PuppyAndChick and HuskyDog, so those types need both assigned.
            if (skinnedmeshrender)
            {
                SleepSet(true);
            }

            // Animator parameters are set only once the animator is initialized; if it isn't, the
            // Sleep bool and PlayerPrefsKey.PlayerIsSleep are left unchanged here.
            if (PlayerAni && PlayerAni.isInitialized)
            {
                PlayerAni.SetBool("Sleep", true);
                PlayerPrefsKey.PlayerIsSleep = true;
                // PlayerAni2 is driven only for HuskyDog and PuppyAndChick; other types leave it
                // untouched even when it is assigned.
                if(CurrentType == PlayerAniController.PlayerType.HuskyDog)
                {
                    if(PlayerAni2!=null)
                    {
                        PlayerAni2.SetBool("Sleep", true);
                    }
                }
                else if (CurrentType == PlayerAniController.PlayerType.PuppyAndChick)
                {
                    if(PlayerAni2!=null)
                    {
                        PlayerAni2.SetBool("Sleep", true);
                    }
                }
            }
                 // hidebg and zzzz have no null check, unlike the other references, so both must
                 // be assigned.
                 hidebg.SetActive(true);
                 zzzz.SetActive(true);

            if (_clipsleep && audiosource)
            {
            
                audiosource.clip = _clipsleep;
                audiosource.Play();
            }

        }
        else
        {
            if (randomEyes3D != null)
            {
                randomEyes3D.SetBlink(true);
            }

            if (randomEyes3D2 != null)
            {
                randomEyes3D2.SetBlink(true);
            }

            if (PlayerAni && PlayerAni.isInitialized)
            {
                PlayerAni.SetBool("Sleep", false);
                PlayerPrefsKey.PlayerIsSleep = false;
                if (CurrentType == PlayerAniController.PlayerType.HuskyDog)
                {
                    if (PlayerAni2 != null)
                    {
                        PlayerAni2.SetBool("Sleep", false);
                    }
                }
                else if (CurrentType == PlayerAniController.PlayerType.PuppyAndChick)
                {
                    if (PlayerAni2 != null)
                    {
                        PlayerAni2.SetBool("Sleep", false);
                    }
                }
            }

            // When waking, the animator is reset before the blend shape, which is the reverse of
            // the order used when entering sleep.
            if (skinnedmeshrender)
            {
                SleepSet(false);
            }


                hidebg.SetActive(false);
           
                  zzzz.SetActive(false);
        }
    }


    /// <summary>
    /// Each branch writes the same blend shape index with 100 when entering and 0 when waking, so
    /// the two states undo each other exactly.
    /// </summary>
    private void SleepSet(bool EnterSleep)
    {
        // Types with no case, such as Dinosaur or Snake, get no change here.
        switch (CurrentType)
        {
            case PlayerAniController.PlayerType.Puppy:
            case PlayerAniController.PlayerType.Mouse:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 0);
                }
                break;

            case PlayerAniController.PlayerType.PuppyAndChick:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 100);
                    skinnedmeshrender2.SetBlendShapeWeight(8, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 0);
                    skinnedmeshrender2.SetBlendShapeWeight(8, 0);
                }
                break;

            case PlayerAniController.PlayerType.Basset:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(10, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(10, 0);
                }
                break;

            case PlayerAniController.PlayerType.HuskyDog:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 100);
                    skinnedmeshrender2.SetBlendShapeWeight(18, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 0);
                    skinnedmeshrender2.SetBlendShapeWeight(18, 0);
                }
                break;

            // For Dog, only models whose animator object name contains one of these four strings
            // get a blend shape change; other dog models rely on the animator alone.
            case PlayerAniController.PlayerType.Dog:
                if (PlayerAni.gameObject.name.Contains("BullDog") || PlayerAni.gameObject.name.Contains("Cocker") || PlayerAni.gameObject.name.Contains("Malamute") || PlayerAni.gameObject.name.Contains("Sichu"))
                {
                    if (EnterSleep)
                    {
                        skinnedmeshrender.SetBlendShapeWeight(0, 100);
                    }
                    else
                    {
                        skinnedmeshrender.SetBlendShapeWeight(0, 0);
                    }
                }
                break;

            case PlayerAniController.PlayerType.Monkey:
            case PlayerAniController.PlayerType.Dragon:
            case PlayerAniController.PlayerType.Rabbit:
            case PlayerAniController.PlayerType.Sheep:
            case PlayerAniController.PlayerType.Pig:
            case PlayerAniController.PlayerType.Pony:
            case PlayerAniController.PlayerType.Calf:
            case PlayerAniController.PlayerType.Tiger:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(7, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(7, 0);
                }
                break;

            // These branches set PlayerIsSleep themselves, so the flag is current before SetState
            // is called, even when the animator block above was skipped.
            case PlayerAniController.PlayerType.Cat:
                if (EnterSleep)
                {
                    PlayerPrefsKey.PlayerIsSleep = true;
                }
                else
                {
                    PlayerPrefsKey.PlayerIsSleep = false;
                }

                // The scene is searched on each toggle; if no PlayerSleepCat exists, the flag
                // change is the only effect.
                PlayerSleepCat _playersleepcat = FindObjectOfType<PlayerSleepCat>();
                if (_playersleepcat)
                {
                    _playersleepcat.SetState();
                }
                break;

            case PlayerAniController.PlayerType.Bird:
            case PlayerAniController.PlayerType.Parrot:
            case PlayerAniController.PlayerType.Unicorn:
                if (EnterSleep)
                {
                    PlayerPrefsKey.PlayerIsSleep = true;
                }
                else
                {
                    PlayerPrefsKey.PlayerIsSleep = false;
                }
                // Same pattern as the Cat branch, with PlayerSleepControl.SetRenderState; if no
                // such component is found, only the flag changes.
                PlayerSleepControl _playersleepcontrol = FindObjectOfType<PlayerSleepControl>();
                if (_playersleepcontrol)
                {
                    _playersleepcontrol.SetRenderState();
                }
                break;
        }

    }
}
