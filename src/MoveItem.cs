using UnityEngine;
using DG.Tweening;

/// <summary>
/// A toy thrown for the dog: it shows, moves out from the pet over MoveTime, and when that time is
/// over hands back to MoveItemDog.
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
        transform.position = Player.position;
        transform.DOMove(Player.position + MoveOffset, MoveTime);
        time_left = MoveTime;
    }

    /// <summary>
    /// The toy is in play (IsMove) from its first frame out until its time is over.
    /// </summary>
    void Update()
    {
        if (time_left <= 0)
            return;
        IsMove = true;
        time_left -= Time.deltaTime;
        if (ShowProgress)
        {
            ItemDog.SetProgress(System.Math.Max(time_left, 0) / MoveTime);
        }
        if (time_left <= 0)
        {
            EndMove();
        }
    }

    public void EndMove()
    {
        Stop();
        ItemDog.MoveItemEnd();
    }

    public void Stop()
    {
        IsMove = false;
        time_left = 0;
        gameObject.SetActive(false);
    }
}
