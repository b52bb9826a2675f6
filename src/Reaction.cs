using UnityEngine;

/// <summary>
/// A step a ReactionCollection runs; a ScriptableObject asset.
/// </summary>
public abstract class Reaction : ScriptableObject
{
    public void Init()
    {
        SpecificInit();
    }

    /// <summary>
    /// 指定初始化
    /// </summary>
    protected virtual void SpecificInit()
    { }

    public void React(MonoBehaviour monoBehaviour)
    {
        ImmediateReaction();
    }

    protected abstract void ImmediateReaction();
}
