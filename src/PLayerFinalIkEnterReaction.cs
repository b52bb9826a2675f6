/*
 * After the base delay, this reaction starts a FinalIK interaction of effect_type with
 * interactionObj, and does nothing when no object is assigned. ProductFood sets both fields for
 * each spawned food. SpecificInit falls back to the first InteractionSystem found in the scene.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerFinalIkEnterReaction : PlayerReaction
{
    [HideInInspector]
    public InteractionSystem interactionSystem;
    public InteractionObject interactionObj;
    public FullBodyBipedEffector effect_type = FullBodyBipedEffector.RightHand;//IK效果：右手

    /// <summary>
    /// 指定初始化
    /// </summary>
    protected override void SpecificInit()
    {
        base.SpecificInit();
        if (!interactionSystem)
        {
            interactionSystem = FindObjectOfType<InteractionSystem>();
        }

    }
    protected override void ImmediateReaction()
    {
        if (interactionObj)
        {
            interactionSystem.StartInteraction(effect_type, interactionObj, true);
        }
    }
}
