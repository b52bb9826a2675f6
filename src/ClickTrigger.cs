/*
 * Turns pointer taps on this object into game actions and ignores taps that end a drag. Start adds
 * an EventTrigger with a PointerClick entry and a Drag entry. A drag sets ismove, and the next
 * click clears it without acting. Taps over UI, or within Delay_Time seconds of Start, are dropped
 * as well. Accepted taps call ClickMoveMethed when ClickIsMove is set and ClickMethod otherwise;
 * subclasses override both.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ClickTrigger : MonoBehaviour
{
    public PLayerReactionCollection playreactioncollection;
    public bool ClickIsMove;//是否需要移动
    public Animator PlayerAnimator;
    /// <summary>
    /// Stays false until WaitToClick finishes, so taps on a freshly spawned object are ignored for
    /// Delay_Time seconds.
    /// </summary>
    private bool Is_Start_AfterDelay;
    public float Delay_Time;
    private bool ismove;
    public void Start()
    {
        EventTrigger.Entry _TriggerEntryClick = new EventTrigger.Entry();
        _TriggerEntryClick.eventID = EventTriggerType.PointerClick;
        _TriggerEntryClick.callback.AddListener(Click);


        EventTrigger.Entry _TriggerEntryTouchMove = new EventTrigger.Entry();
        _TriggerEntryTouchMove.eventID = EventTriggerType.Drag;
        _TriggerEntryTouchMove.callback.AddListener(TouchMove);


        EventTrigger _trigger = this.gameObject.AddComponent<EventTrigger>();
        _trigger.triggers.Add(_TriggerEntryClick);
        _trigger.triggers.Add(_TriggerEntryTouchMove);

        Is_Start_AfterDelay = false;
        StartCoroutine(WaitToClick());
    }

    IEnumerator WaitToClick()
    {
        yield return new WaitForSeconds(Delay_Time);
        Is_Start_AfterDelay = true;
    }

    private void Click(BaseEventData _data)
    {
        if (PlayerPrefsKey.IsMouseOverUI)
        {
            ismove = false;
            return;
        }

        if (!Is_Start_AfterDelay)
        {
            ismove = false;
            return;
        }

        if (!ismove)
        {
            if (ClickIsMove)
            {
                ClickMoveMethed();
            }
            else
            {
                ClickMethod();
            }

        }

        // Reset after every click, rejected ones included, so a drag suppresses only the click
        // that ends it.
        ismove = false;

    }

    /// <summary>
    /// 点击方法
    /// </summary>
    public virtual void ClickMethod()
    {
        playreactioncollection.React();
    }

    /// <summary>
    /// 食物点击方法
    /// </summary>
    public virtual void ClickMoveMethed()
    { }
    /// <summary>
    /// 操作触摸开始移动时
    /// </summary>
    private void TouchMove(BaseEventData _data)
    {
        ismove = true;
    }
}
