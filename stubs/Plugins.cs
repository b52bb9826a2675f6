// Stand-ins for the game's plug-ins: Final IK (RootMotion), SALSA's RandomEyes3D, Behavior
// Designer's BehaviorTree, PoolManager, NGUI's UILabel and UIButton. Not the plug-ins: the called
// members only, doing plainly what the game's scripts ask of them.
using System.Collections.Generic;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector { LeftHand, RightHand }

    public class InteractionObject : MonoBehaviour { }

    public class AimIK : MonoBehaviour { }

    public class Poser : MonoBehaviour
    {
        public Transform poseRoot;
        public float weight;
    }

    /// <summary>The hand (this object) takes the object, which then receives "OnPickUp".</summary>
    public class InteractionSystem : MonoBehaviour
    {
        public bool StartInteraction(FullBodyBipedEffector effector, InteractionObject interactionObject, bool interrupt)
        {
            interactionObject.transform.parent = transform;
            interactionObject.gameObject.SendMessage("OnPickUp", transform);
            return true;
        }
    }
}

namespace RootMotion.Dynamics { }
namespace RootMotion.Demos { }

namespace CrazyMinnow.SALSA
{
    public class RandomEyes3D : MonoBehaviour
    {
        public bool trackBehind;
        public float rangeOfMotion;
        public GameObject lookTarget;
        public bool targetAffinity;
        public bool blink = true;
        public void SetLookTarget(GameObject target) { lookTarget = target; }
        public void SetTargetAffinity(bool affinity) { targetAffinity = affinity; }
        public void SetBlink(bool status) { blink = status; }
    }
}

namespace BehaviorDesigner.Runtime
{
    /// <summary>The tree runs while the behaviour is enabled.</summary>
    public class BehaviorTree : MonoBehaviour
    {
        public void EnableBehavior() { enabled = true; }
        public void DisableBehavior() { enabled = false; }
    }
}

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    /// <summary>A pool that registers under poolName and keeps what is despawned, inactive, for reuse.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public readonly List<Transform> despawned = new List<Transform>();
        void Awake() { PoolManager.Pools[poolName] = this; }
        public void Despawn(Transform instance, Transform parent)
        {
            instance.gameObject.SetActive(false);
            instance.parent = parent;
            despawned.Add(instance);
        }
    }
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}
