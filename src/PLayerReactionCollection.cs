/*
 * Holds an ordered list of ScriptableObject reactions, initializes each one in Start and runs them
 * all on React. Each reaction waits out its own delay in a coroutine hosted by this MonoBehaviour.
 * The delays therefore overlap rather than add up.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;

public class PLayerReactionCollection : MonoBehaviour
{
    [HideInInspector]
    public InteractionObject interactionObj;
    public PlayerReaction[] reactions = new PlayerReaction[]{ };

    private void Start()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            reactions[i].Init();
        }
    }

    /// <summary>
    /// 事件
    /// </summary>
    public void React()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            // Transfer reactions receive the current interactionObj just before they start; every
            // other type keeps whatever was assigned to it.
            PLayerFinalIkTransferReaction transfer = reactions[i] as PLayerFinalIkTransferReaction;
            if (transfer)
            {
                transfer.interactionObj = interactionObj;
            }

            reactions[i].React(this);
        }
    }
}

public abstract class PlayerReaction : ScriptableObject
{
    public float delay;
    public AudioSource audiosource;
    protected WaitForSeconds wait;

    /// <summary>
    /// 立即事件
    /// </summary>
    protected abstract void ImmediateReaction();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The WaitForSeconds is built once from delay, so changes to delay after Init have no
        // effect.
        wait = new WaitForSeconds(delay);

        if (audiosource == null)
        {
            audiosource = FindObjectOfType<AudioSource>();
        }

        SpecificInit();
    }

    /// <summary>
    /// 指定初始化
    /// </summary>
    protected virtual void SpecificInit()
    { }

    /// <summary>
    /// 事件
    /// </summary>
    public void React(MonoBehaviour monoBehaviour)
    {
        monoBehaviour.StartCoroutine(ReactCoroutine());
    }

    /// <summary>
    /// 延迟事件
    /// </summary>
    IEnumerator ReactCoroutine()
    {
        yield return wait;
        ImmediateReaction();
    }


}
