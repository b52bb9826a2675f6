/*
 * Makes the pet draggable through an EventTrigger added in Start: a drag start and a drag end go
 * to PlayerDrag, and each drag step moves the pet under the pointer. The other methods toggle toy
 * buttons found by name under ButtonRoot, show or hide the progress object, and size its bar.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// On the pet: dragging it hands it to PlayerIK; also shows and hides the toy buttons and the toy's
/// progress.
/// </summary>
public class CanDragPlayer : MonoBehaviour
{
    public PlayerIK PlayerDrag;
    public Transform ButtonRoot;
    public GameObject Progress;
    public Transform ProgressBar;

    void Start()
    {
        EventTrigger _trigger = gameObject.AddComponent<EventTrigger>();
        AddEntry(_trigger, EventTriggerType.BeginDrag, _data => PlayerDrag.StartDrag());
        AddEntry(_trigger, EventTriggerType.Drag, DragMove);
        AddEntry(_trigger, EventTriggerType.EndDrag, _data => PlayerDrag.EndDrag());
    }

    void AddEntry(EventTrigger _trigger, EventTriggerType _type, UnityAction<BaseEventData> _call)
    {
        EventTrigger.Entry _entry = new EventTrigger.Entry();
        _entry.eventID = _type;
        _entry.callback.AddListener(_call);
        _trigger.triggers.Add(_entry);
    }

    void DragMove(BaseEventData _data)
    {
        Vector3 _screen = Camera.main.WorldToScreenPoint(transform.position);
        // The pet keeps its current depth from the camera and follows only the pointer's x and y.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screen.z));
    }

    public void HideButton(string _name)
    {
        // Find looks only under ButtonRoot.
        ButtonRoot.Find(_name).gameObject.SetActive(false);
    }

    public void ShowButton(string _name)
    {
        ButtonRoot.Find(_name).gameObject.SetActive(true);
    }

    public void ShowProgerss()
    {
        Progress.SetActive(true);
    }

    public void HideProgerss()
    {
        Progress.SetActive(false);
    }

    public void SetProgress(float _value)
    {
        // Only x is scaled. A value of 0.5 shows the bar at half width.
        ProgressBar.localScale = new Vector3(_value, 1, 1);
    }
}
