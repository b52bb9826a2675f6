/*
 * Runs the same delayed FinalIK interaction as the enter reaction. interactionObj is hidden from
 * the Inspector because PLayerReactionCollection.React overwrites it before each run with the
 * collection's interactionObj, which ClickFoodTrigger sets to the tapped food.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerFinalIkTransferReaction : PlayerReaction
{
    [HideInInspector]
    public InteractionSystem interactionSystem;
    [HideInInspector]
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
