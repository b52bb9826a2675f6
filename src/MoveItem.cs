using UnityEngine;
using DG.Tweening;

/// <summary>
/// A toy thrown for the dog: it shows, moves out from the pet over MoveTime, and when that time is
/// over, or it is stopped while in play, hands back to MoveItemDog.
/// </summary>
public abstract class MoveItem : MonoBehaviour
{
    public MoveItemDog ItemDog;
    public Transform Player;
    public Vector3 MoveOffset = new Vector3(0, 0, 3);
    public float MoveTime = 3f;
    [HideInInspector]
    public bool IsMove;
    float time_left;

    /// <summary>
    /// Whether the toy reports its time left through MoveItemDog.SetProgress.
    /// </summary>
    protected abstract bool ShowProgress { get; }

    public void StartMove()
    {
        gameObject.SetActive(true);
        time_left = MoveTime;
    }

    /// <summary>
    /// The toy is in play (IsMove) from its first frame out until its time is over. It leaves on
    /// that first frame, from the pet at the spot where MoveItemDog puts it after StartMove.
    /// </summary>
    void Update()
    {
        if (time_left <= 0)
            return;
        if (time_left == MoveTime)
        {
            transform.DOKill();
            transform.position = Player.position;
            transform.DOMove(Player.position + MoveOffset, MoveTime);
        }
        IsMove = true;
        time_left -= Time.deltaTime;
        if (ShowProgress)
        {
            ItemDog.SetProgress(System.Math.Max(time_left, 0) / MoveTime);
        }
        if (time_left <= 0)
        {
            Stop();
        }
    }

    /// <summary>
    /// Ends the toy's move and hides it; a toy in play hands back as a landed toy does, unless its
    /// scene is being unloaded and the pet's CanDragPlayer is gone already.
    /// </summary>
    public void Stop()
    {
        bool _in_play = IsMove || time_left > 0;
        IsMove = false;
        time_left = 0;
        transform.DOKill();
        gameObject.SetActive(false);
        if (_in_play && ItemDog.DragSet)
        {
            ItemDog.MoveItemEnd();
        }
    }
}
