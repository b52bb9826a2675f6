/*
 * Lets an object be dragged with the pointer, and on release decides whether the drop counts. The
 * decision uses a MouseZoon found in the scene and the stored hunger, happy, intelligence and
 * sleep values. Start attaches an EventTrigger for BeginDrag, Drag and EndDrag. Begin records the
 * return position, drag follows the pointer, and end either calls TouchEndMethed or snaps back.
 * Subclasses react through the empty virtual hooks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class TouchMoveTrigger : MonoBehaviour {
	[HideInInspector]
	public Vector3 startposition;
    public MouseZoon MouthSet;
    void OnEnable()
    {
        // Runs on every enable; if no MouseZoon exists, MouthSet stays null and every drop snaps
        // back to startposition.
        MouthSet = FindObjectOfType<MouseZoon>();
    }
    void Start()
	{
		EventTrigger.Entry DragEntry = new EventTrigger.Entry();
		DragEntry.eventID = EventTriggerType.Drag; //這邊約定為Drag事件   
		DragEntry.callback.AddListener(TouchMove);                    //設定Drag事件監聽方法

		EventTrigger.Entry UpEntry = new EventTrigger.Entry();
		UpEntry.eventID = EventTriggerType.EndDrag; //這邊約定為EndDrag事件   
		UpEntry.callback.AddListener(TouchEnd);                   //設定EndDrag事件監聽方法

		EventTrigger.Entry StartEntry = new EventTrigger.Entry();
		StartEntry.eventID = EventTriggerType.BeginDrag; //這邊約定為BeginDrag事件   
		StartEntry.callback.AddListener(TouchBegin);                   //設定BeginDrag事件監聽方法

		// A new EventTrigger is added each time Start runs, so the three entries are wired in code
		// rather than in the Inspector.
		EventTrigger myEventTrigger = gameObject.AddComponent<EventTrigger>();

		myEventTrigger.triggers.Add(DragEntry);
		myEventTrigger.triggers.Add(UpEntry);
		myEventTrigger.triggers.Add(StartEntry);
	}

	void  TouchBegin(BaseEventData _data){  //設定BeginDrag事件監聽所要執行的程式
		// The return spot is wherever the item sits when the drag begins.
		startposition = transform.position;
		TouchBeginMethed ();
	}
	
	void TouchEnd(BaseEventData _data){  //設定EndDrag事件監聽所要執行的程式
        // A drop counts only when CanEatFood is true. A SyrupHungry item is refused when hunger is
        // 0 or below. A SyrupRecoverAll item is refused when all four stats are 100 or more, with
        // no hook called. Any other item is refused at hunger 100 and calls TouchEndFull.
        if ((MouthSet != null) && (MouthSet.CanEatFood))
        {
            if (!gameObject.name.Contains("SyrupHungry"))
            {
                if ((gameObject.name.Contains("SyrupRecoverAll")))
                {
                    if ((PlayerPrefsKey.GetStateHungerData() >= 100)&& (PlayerPrefsKey.GetStateHappyData() >= 100)&& (PlayerPrefsKey.GetStateIntelligenceData() >= 100)&& (PlayerPrefsKey.GetStateSleepData() >= 100))
                    {
                        transform.position = startposition;
                        return;
                    }

                }
                else
                {
                    if ((PlayerPrefsKey.GetStateHungerData() >= 100))
                    {
                        transform.position = startposition;
                        TouchEndFull();
                        return;
                    }
                }

                

            }
            else
            {
                if ((PlayerPrefsKey.GetStateHungerData() <= 0))
                {
                    transform.position = startposition;
                    TouchEndMethed2();
                    return;
                }
            }

            // Reached only when no refusal above returned early.
            TouchEndMethed();

        }
        else
        {
            transform.position = startposition;
            TouchEndMethed2();
        }
    }

	/// <summary>
	/// Not called within this class; it returns false unless overridden.
	/// </summary>
	public virtual bool TouchIsEndMethed(){

		return false;
	}
	public virtual void TouchEndMethed(){

	}

    public virtual void TouchEndMethed2()
    {

    }
        
    public virtual void TouchEndFull()
    {

    }
	public virtual void  TouchBeginMethed(){

	}

	public virtual void TouchMove(BaseEventData _data){
		// The object's screen depth is reused so it stays at the same camera distance while it
		// follows the pointer.
		Vector3 targetPos = Camera.main.WorldToScreenPoint(transform.position);

		Vector3 currentPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetPos.z);
		Vector3 currentPosWorld = Camera.main.ScreenToWorldPoint (currentPos);
		transform.position = currentPosWorld;
		TouchMoveMethed (); //設定Drag事件監聽所要執行的程式
	}
	public virtual void TouchMoveMethed(){

	}



}
