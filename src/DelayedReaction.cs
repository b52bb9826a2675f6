using UnityEngine;
using System.Collections;

/// <summary>
/// A reaction that waits its delay first, in a coroutine on the collection that runs it.
/// </summary>
public abstract class DelayedReaction : Reaction
{
    public float delay;
    protected WaitForSeconds wait;

    public new void Init()
    {
        wait = new WaitForSeconds(delay);
        SpecificInit();
    }

    public new void React(MonoBehaviour monoBehaviour)
    {
        monoBehaviour.StartCoroutine(ReactCoroutine());
    }

    IEnumerator ReactCoroutine()
    {
        yield return wait;
        ImmediateReaction();
    }
}
