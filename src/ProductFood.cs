/*
 * Spawns food items in one slot and connects them to the click, drag and IK systems.
 * ProductFoodNow loads a prefab from Resources and places an instance under this transform at
 * ItemPos. It may slide the item in from one side. It then fills in the item's ClickFoodTrigger
 * and DelayRemoveFood and the first two reactions of clickreactioncollection. Is_Can_Eat_Food is
 * the cooldown flag: ClickFoodTrigger checks it on all sibling spawners and calls
 * StartWaitEatFood, which clears it for 2 seconds.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;
using DG.Tweening;

public class ProductFood : MonoBehaviour
{
    public enum LeftOrRight
    {
        left,
        right
    }

    private Food food;
    public PLayerReactionCollection clickreactioncollection;
    public Transform move_target;
    private bool IsCanMove;
    public InteractionSystem interactionSystem;
    public LeftOrRight currentleftorright;
    private Vector3 ItemPos = new Vector3(0, 0, 0.11f);
    private GameObject _interactionobjleftend;
    private GameObject _interactionobjrightend;
    [HideInInspector]
    public bool Is_Can_Eat_Food = true;
    void Awake()
    {
        // The listed pet types get ClickIsMove, so their food moves to the mouth. All other types
        // keep the food in place and use the pivot and interaction objects set up in
        // ProductFoodNow.
        switch (PlayerPrefsKey.GetPlayerType())
        {
            case PlayerAniController.PlayerType.Tiger:
            case PlayerAniController.PlayerType.Cat:
            case PlayerAniController.PlayerType.PuppyAndChick:
            case PlayerAniController.PlayerType.HuskyDog:
            case PlayerAniController.PlayerType.Dinosaur:
            case PlayerAniController.PlayerType.Bird:
            case PlayerAniController.PlayerType.Parrot:
            case PlayerAniController.PlayerType.Dog:
            case PlayerAniController.PlayerType.Basset:
            case PlayerAniController.PlayerType.Unicorn:
            case PlayerAniController.PlayerType.Snake:
            case PlayerAniController.PlayerType.Pig:
            case PlayerAniController.PlayerType.Puppy:
                IsCanMove = true;
                break;
            default:
                IsCanMove = false;
                break;
        }
        // Runs once per install: the flag is cleared before the three starter foods are added, so
        // Awake on any other spawner skips this block.
        if (PlayerPrefsKey.IsFirstInstall)
        {
            PlayerPrefsKey.IsFirstInstall = false;
            PlayerPrefsKey.AddCurrentFood("Cake", 1, 5);
            PlayerPrefsKey.AddCurrentFood("Chocolatecake", 1, 5);
            PlayerPrefsKey.AddCurrentFood("Burrito", 1, 5);
        }
    }

    public void Start()
    {
        Is_Can_Eat_Food = true;
    }


    public void ProductFoodNow(string _food_name, float _eatfoodvalue, int _move_tag)
    {
        // Resources.Load returns null for an unknown name and Instantiate then throws, so
        // _food_name must match a prefab path in a Resources folder.
        GameObject _food_load = Instantiate(Resources.Load(_food_name, typeof(GameObject))) as GameObject;


        // The pivot copy is parented to the temporary instance so the second Instantiate below
        // carries it into the final item; position here is world space, so the pivot sits at the
        // world origin.
        if (!IsCanMove)
        {
            GameObject _target_pivot = null;
            if (currentleftorright == LeftOrRight.left)
            {
                _target_pivot = Instantiate(interactionSystem.transform.Find("Target PivotLeft").gameObject);
            }
            else
            {
                _target_pivot = Instantiate(interactionSystem.transform.Find("Target PivotRight").gameObject);
            }
            _target_pivot.transform.parent = _food_load.transform;
            _target_pivot.transform.position = Vector3.zero;
        }

        // The item is cloned from the temporary instance, which is then destroyed. Renaming it to
        // _food_name drops Unity's "(Clone)" suffix.
        GameObject _load = Instantiate(_food_load);
        _load.name = _food_name;

        _load.transform.parent = this.transform;
        _load.transform.localPosition = ItemPos;


        DestroyImmediate(_food_load);

        // With _move_tag 1 the item starts at x = 2 and slides to x = 0 in 0.3 s; with 2 it starts
        // at x = -2. Any other value leaves it at ItemPos.
        if (_move_tag == 1)
        {
            _load.transform.localPosition = ItemPos + new Vector3(2, 0, 0);
            _load.transform.DOLocalMoveX(ItemPos.x, 0.3f);
        }
        else if (_move_tag == 2)
        {
            _load.transform.localPosition = ItemPos - new Vector3(2, 0, 0);
            _load.transform.DOLocalMoveX(ItemPos.x, 0.3f);
        }


        // The prefab must carry ClickFoodTrigger, DelayRemoveFood and InteractionObject, because
        // these GetComponent results are used without null checks.
        ClickFoodTrigger _clickfoodtrigger = _load.GetComponent<ClickFoodTrigger>();
        _clickfoodtrigger.EatFoodValue = _eatfoodvalue;
        _clickfoodtrigger.playreactioncollection = clickreactioncollection;
        _clickfoodtrigger.move_target = move_target;
        _clickfoodtrigger.ClickIsMove = IsCanMove;

        DelayRemoveFood _delayremovefood = _load.GetComponent<DelayRemoveFood>();
        _delayremovefood.move_target = move_target;

        // reactions[0] and reactions[1] must be PLayerFinalIkEnterReaction assets. They are shared
        // ScriptableObjects, so each call overwrites their targets, and the most recently spawned
        // food is the one they act on.
        PLayerFinalIkEnterReaction _playerfinalikenterreaction = clickreactioncollection.reactions[0] as PLayerFinalIkEnterReaction;
        _playerfinalikenterreaction.interactionObj = _load.GetComponent<InteractionObject>();
        _playerfinalikenterreaction.interactionSystem = interactionSystem;

        PLayerFinalIkEnterReaction _interactionobjend = clickreactioncollection.reactions[1] as PLayerFinalIkEnterReaction;
        _interactionobjend.interactionSystem = interactionSystem;


        if (!IsCanMove)
        {
            if (currentleftorright == LeftOrRight.left)
            {
                // The previous copy for this side is destroyed first, so each spawner keeps at
                // most one interaction object copy per side.
                if (_interactionobjleftend)
                {
                    DestroyImmediate(_interactionobjleftend);
                }
                _interactionobjleftend = Instantiate(interactionSystem.transform.Find("LeftInteraction").gameObject);
                _interactionobjleftend.transform.position = interactionSystem.transform.Find("LeftInteraction").transform.position;
                _interactionobjend.interactionObj = _interactionobjleftend.GetComponent<InteractionObject>();
            }
            else
            {
                if (_interactionobjrightend)
                {
                    DestroyImmediate(_interactionobjrightend);
                }
                _interactionobjrightend = Instantiate(interactionSystem.transform.Find("RightInteraction").gameObject);
                _interactionobjrightend.transform.position = interactionSystem.transform.Find("RightInteraction").transform.position;
                _interactionobjend.interactionObj = _interactionobjrightend.GetComponent<InteractionObject>();
            }
        }

    }

    public void StartWaitEatFood()
    {
        StartCoroutine(WaitEatFood());
    }

    /// <summary>
    /// If calls overlap, each starts its own coroutine, and the first to finish sets the flag back
    /// to true. For example, calls at 0 s and 1 s reopen eating at 2 s.
    /// </summary>
    IEnumerator WaitEatFood()
    {
        Is_Can_Eat_Food = false;
        yield return new WaitForSeconds(2f);
        Is_Can_Eat_Food = true;
    }

}
