/*
 * Gates a tap on a spawned food item on the pet's stats and on the feeding cooldown of the food
 * spawners next to it, then hands off to ClickTrigger. Items whose name contains "SyrupHungry" are
 * refused when hunger is at or below 0. "SyrupRecoverAll" items are refused when hunger, happy,
 * intelligence and sleep are all at 100 or more, and any other item calls MoveEndFull on the mouth
 * zone instead when hunger is at 100. ClickMethod runs the reaction collection in place and starts
 * a 2-second cooldown on the spawners. ClickMoveMethed tweens the item toward the mouth and calls
 * OnPickUp 0.6 s later.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;
using DG.Tweening;

public class ClickFoodTrigger : ClickTrigger
{
    /// <summary>
    /// Assigned by ProductFood. Its position sets the tween target for two pet types, and its
    /// MouseZoon is used when MouseZoon.instance is null.
    /// </summary>
    public Transform move_target;
    public float EatFoodValue;//食物增加的量
    /// <summary>
    /// Uses the same stat gate as ClickMoveMethed; an early return skips both the reaction and the
    /// cooldown.
    /// </summary>
    public override void ClickMethod()
    {
        if (!this.gameObject.name.Contains("SyrupHungry"))
        {
            if (this.gameObject.name.Contains("SyrupRecoverAll"))
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100 && PlayerPrefsKey.GetStateHappyData() >= 100 && PlayerPrefsKey.GetStateIntelligenceData() >= 100 && PlayerPrefsKey.GetStateSleepData() >= 100)
                {
                    return;
                }
            }
            else
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100)
                {
                    MouthZone().MoveEndFull();
                    return;
                }
            }
        }
        else
        {
            if (PlayerPrefsKey.GetStateHungerData() <= 0)
                return;
        }

        // ProductFoodNow parents each item under its ProductFood, so the grandparent spans that
        // spawner and its siblings; if any one of them is still inside its 2-second WaitEatFood
        // window, the tap does nothing.
        ProductFood[] _productfood = transform.parent.parent.GetComponentsInChildren<ProductFood>();
        bool IsCanEat = true;
        for (int i = 0; i < _productfood.Length; i++)
        {
            if (!_productfood[i].Is_Can_Eat_Food)
            {
                IsCanEat = false;
            }
        }

        if (IsCanEat)
        {
            // React copies this object into the collection's PLayerFinalIkTransferReaction
            // entries, so it has to be set before base.ClickMethod runs.
            playreactioncollection.interactionObj = this.gameObject.GetComponent<InteractionObject>();
            base.ClickMethod();
            // Every spawner enters the cooldown, not only this item's own, so a second tap within
            // 2 s on any of these foods is ignored.
            for(int i=0;i<_productfood.Length;i++)
            {
                _productfood[i].StartWaitEatFood();
            }
        }
    }

    public override void ClickMoveMethed()
    {
        if (!this.gameObject.name.Contains("SyrupHungry"))
        {
            if(this.gameObject.name.Contains("SyrupRecoverAll"))
            {
                if( PlayerPrefsKey.GetStateHungerData() >= 100 && PlayerPrefsKey.GetStateHappyData() >= 100 && PlayerPrefsKey.GetStateIntelligenceData() >= 100 && PlayerPrefsKey.GetStateSleepData() >= 100)
                {
                    return;
                }
            }
            else
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100)
                {
                    MouthZone().MoveEndFull();
                    return;
                }
            }
        }
        else
        {
            if (PlayerPrefsKey.GetStateHungerData() <= 0)
                return;
        }

        base.ClickMoveMethed();
      // For these two types the item lands 0.4 units left or right of move_target; Random.Range(0,
      // 2) with ints returns 0 or 1 because the upper bound is exclusive.
      if (PlayerPrefsKey.GetPlayerType() == PlayerAniController.PlayerType.HuskyDog || PlayerPrefsKey.GetPlayerType() == PlayerAniController.PlayerType.PuppyAndChick)
        {
            int _RandomX = UnityEngine.Random.Range(0, 2);
            if (_RandomX == 0)
            {
                transform.DOMove(new Vector3( move_target.position.x-0.4f, move_target.position.y, move_target.position.z), 0.5f);
            }
            else
            {
                transform.DOMove(new Vector3( move_target.position.x+0.4f, move_target.position.y, move_target.position.z), 0.5f);
            }
        }
        else
        {
            transform.DOMove(MouthZone().FoodMovePos.position, 0.5f);
            // Only this branch disables the collider, so the item can't be tapped again while it
            // travels to FoodMovePos.
            transform.GetComponent<Collider>().enabled = false;
        }

        StartCoroutine(WaitToEndMove());
    }


    /// <summary>
    /// The 0.6 s wait outlasts the 0.5 s DOMove, so OnPickUp runs once the item has reached its end
    /// position.
    /// </summary>
    IEnumerator WaitToEndMove()
    {
        yield return new WaitForSeconds(0.6f);
        MouthZone().OnPickUp(gameObject);
    }

    /// <summary>
    /// Prefers the scene singleton and falls back to the component on move_target, which is null
    /// when that object has no MouseZoon.
    /// </summary>
    private MouseZoon MouthZone()
    {
        if (MouseZoon.instance != null)
        {
            return MouseZoon.instance;
        }
        else
        {
            return move_target.GetComponent<MouseZoon>();
        }
    }
}
