/*
 * Switches the character between being dragged and acting on its own. StartDrag puts the
 * controller into drag and IK mode, shows the selection circle, stops the NavMeshAgent and
 * behaviour tree and sets the animator to Drag with the other action flags cleared; EndDrag hides
 * the circle and restarts the agent and tree.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using RootMotion.FinalIK;
using RootMotion.Dynamics;
using BehaviorDesigner.Runtime;
public class PlayerIK : MonoBehaviour {

    public PlayerAniController PlayerControl;
    public GameObject       SelectCircle;

    public UnityEngine.AI.NavMeshAgent   PlayerAgent;
    public BehaviorDesigner.Runtime.BehaviorTree PlayerTree;
    public Animator PlayerAni;

    public void StartDrag()
    {
        PlayerControl.IkCall();
        PlayerControl.SetDragState(true);
        SelectCircle.SetActive(true);
        // The agent is disabled only when placed on the NavMesh, but EndDrag re-enables it
        // unconditionally.
        if (PlayerAgent.isOnNavMesh)
            PlayerAgent.enabled = false;
        PlayerTree.DisableBehavior();
        PlayerAni.SetBool("Drag" , true);
        PlayerAni.SetBool("Run" , false);
        PlayerAni.SetBool("Listen" , false);
        PlayerAni.SetBool("Speak" , false);
        PlayerAni.SetInteger("ActionType" , -1);
    }

    public void EndDrag()
    {
        PlayerControl.SetDragState(false);
        SelectCircle.SetActive(false);
        // Run, Listen, Speak and ActionType are left as StartDrag set them; the behaviour tree
        // decides them afterwards.
        PlayerAni.SetBool("Drag" , false);
        PlayerAgent.enabled = true;
        PlayerTree.EnableBehavior();
    }
}
