/*
 * Tests pet care. Tapping a pet's bed toggles sleep through a PlayerSleepReaction, and the tests
 * check what changes on each tap: saved and in-memory flags, audio clip, blinking, animator bools,
 * blend shapes and helper objects. Sleeper builds one reaction with all the parts it touches and
 * hangs it on a bed named after the pet, and Tap finds that bed by name, sends a click and runs a
 * frame. Other tests cover saved sleep shown at start for cat and bird looks, kinds with a second
 * animator, which dogs close their eyes, idle events, dragging the pet and cleaning it with foam.
 */
using BehaviorDesigner.Runtime;
using CrazyMinnow.SALSA;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using Xunit;
using K = PlayerAniController.PlayerType;

public class PetCareTests : SceneTest
{
    // A pet and its bed, whose tap runs the PlayerSleepReaction.
    static PlayerSleepReaction Sleeper(K kind, string pet = "Pet")
    {
        var r = ScriptableObject.CreateInstance<PlayerSleepReaction>();
        r.CurrentType = kind;
        r.PlayerAni = Make<Animator>(pet);
        r.PlayerAni2 = Make<Animator>();
        GameObject g = r.PlayerAni.gameObject;
        r.skinnedmeshrender = g.AddComponent<SkinnedMeshRenderer>();
        r.skinnedmeshrender2 = r.PlayerAni2.gameObject.AddComponent<SkinnedMeshRenderer>();
        r.randomEyes3D = g.AddComponent<RandomEyes3D>();
        r.hidebg = new GameObject(); r.zzzz = new GameObject();
        r.audiosource = g.AddComponent<AudioSource>();
        r._clip = new AudioClip(); r._clipsleep = new AudioClip();
        var bed = Make<ClickTrigger>(pet + "Bed");
        bed.playreactioncollection = bed.gameObject.AddComponent<PLayerReactionCollection>();
        bed.playreactioncollection.reactions = new PlayerReaction[] { r };
        return r;
    }

    static void Tap(string pet = "Pet")
    {
        EventTrigger.Send(GameObject.Find(pet + "Bed"), EventTriggerType.PointerClick);
        Host.Frame();
    }

    [Fact]
    public void TapsOnTheBedSleepAndWakeThePet()
    {
        Make<PlayerStateManager>();
        var r = Sleeper(K.Puppy);
        // A short run lets startup finish before the first tap.
        Host.Run(0.1f);
        Tap();
        Assert.True(PlayerPrefsKey.GetStatePLayerIsSleepData() && PlayerPrefsKey.PlayerIsSleep);
        Assert.Same(r._clipsleep, r.audiosource.clip);
        Assert.True(r.audiosource.isPlaying);
        Assert.False(r.randomEyes3D.blink);
        Assert.True(r.PlayerAni.GetBool("Sleep"));
        // Blend shape 18 is expected at full weight while asleep and back at 0 after the second
        // tap.
        Assert.Equal(100, r.skinnedmeshrender.GetBlendShapeWeight(18));
        Assert.True(r.hidebg.activeSelf && r.zzzz.activeSelf);

        Tap();
        Assert.False(PlayerPrefsKey.GetStatePLayerIsSleepData() || PlayerPrefsKey.PlayerIsSleep);
        Assert.Same(r._clip, r.audiosource.clip);
        Assert.True(r.randomEyes3D.blink);
        Assert.False(r.PlayerAni.GetBool("Sleep"));
        Assert.Equal(0, r.skinnedmeshrender.GetBlendShapeWeight(18));
        Assert.False(r.hidebg.activeSelf || r.zzzz.activeSelf);
    }

    [Fact]
    public void SavedSleepShowsAtStartInCatAndBirdLooks()
    {
        // Sleep is saved before anything is created, so startup must apply the sleeping look.
        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        var cat = Make<PlayerSleepCat>();
        cat.SleepObj = new GameObject(); cat.AwakeObj = new GameObject();
        var face = Make<PlayerSleepControl>();
        face.FaceRender = face.gameObject.AddComponent<MeshRenderer>();
        face.SleepMaterial = new Material(); face.AwakeMaterial = new Material();
        Sleeper(K.Cat, "Cat"); Sleeper(K.Bird, "Bird");
        Host.Run(0.1f);
        Assert.True(cat.SleepObj.activeSelf && !cat.AwakeObj.activeSelf);
        Assert.Same(face.SleepMaterial, face.FaceRender.material);

        Tap("Cat");
        Assert.True(cat.AwakeObj.activeSelf && !cat.SleepObj.activeSelf);
        // The bird's bed is tapped twice, and the face is expected to end on the awake material.
        Tap("Bird"); Tap("Bird");
        Assert.Same(face.AwakeMaterial, face.FaceRender.material);
    }

    [Theory]
    [InlineData(K.HuskyDog, 18)]
    [InlineData(K.PuppyAndChick, 8)]
    public void TwoAnimatorKindsSleepOnBoth(K kind, int shape2)
    {
        var r = Sleeper(kind);
        Host.Run(0.1f);
        Tap();
        Assert.True(r.PlayerAni.GetBool("Sleep") && r.PlayerAni2.GetBool("Sleep"));
        Assert.Equal(100, r.skinnedmeshrender2.GetBlendShapeWeight(shape2));
        Tap();
        Assert.False(r.PlayerAni.GetBool("Sleep") || r.PlayerAni2.GetBool("Sleep"));
    }

    [Fact]
    public void OnlyListedDogsCloseTheirEyes()
    {
        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        // Each name gives a separate pet and bed. With sleep saved, the first four are expected to
        // set blend shape 0 to 100 at start, while Shiba stays at 0.
        string[] dogs = { "BullDog", "Cocker", "Malamute", "Sichu", "Shiba" };
        var faces = System.Array.ConvertAll(dogs, d => Sleeper(K.Dog, d).skinnedmeshrender);
        Host.Run(0.1f);
        Assert.Equal(new float[] { 100, 100, 100, 100, 0 }, System.Array.ConvertAll(faces, f => f.GetBlendShapeWeight(0)));
    }

    [Theory]
    [InlineData(K.Puppy, 2, true, "Idle2", 2)]
    [InlineData(K.Puppy, 1, false, null, 2)]
    [InlineData(K.Dog, 1, true, "Idle2", 0)]
    [InlineData(K.Dinosaur, 5, true, "Idle2", 0)]
    [InlineData(K.Dinosaur, 1, false, null, 2)]
    [InlineData(K.Rabbit, 4, false, null, 1)]
    [InlineData(K.HuskyDog, 4, false, "Clip0", 0)]
    [InlineData(K.Basset, 7, false, "Clip1", 0)]
    public void IdleEventPlaysTheKindsIdle(K kind, int n, bool action, string clip, int low)
    {
        var i = Make<PlayerIdleControl>();
        GameObject g = i.gameObject;
        i.CurrentType = kind;
        i.PlayerAnimator = g.AddComponent<Animator>();
        i.AudioSet = g.AddComponent<AudioSource>();
        i.Repeat = g.AddComponent<RepeatStateMachine>();
        i.Idle2 = new AudioClip { name = "Idle2" };
        i.IdleClip = new[] { new AudioClip { name = "Clip0" }, new AudioClip { name = "Clip1" } };
        g.SendMessage("IdleCallBack", n);
        Assert.Equal(action, i.Repeat.currentState == RepeatStateMachine.AnimalsStates.PlayAction);
        Assert.Equal(clip, i.AudioSet.isPlaying ? i.AudioSet.clip.name : null);
        // When low is 0 the range collapses to exactly 0; otherwise any of low, low + 1 or low + 2
        // passes.
        Assert.InRange(i.PlayerAnimator.GetInteger("IdleType"), low, low == 0 ? 0 : low + 2);
    }

    [Fact]
    public void DragStopsThePetAndEndGivesItBack()
    {
        var ani = Make<Animator>("Pet");
        GameObject pet = ani.gameObject;
        var aim = pet.AddComponent<AimIK>();
        var pc = pet.AddComponent<PlayerAniController>();
        var ik = pet.AddComponent<PlayerIK>();
        ik.PlayerAni = pc.PlayerAni = ani;
        ik.PlayerControl = pc;
        (ik.SelectCircle = new GameObject()).SetActive(false);
        var agent = ik.PlayerAgent = pet.AddComponent<NavMeshAgent>();
        agent.isOnNavMesh = true;
        ik.PlayerTree = pet.AddComponent<BehaviorTree>();
        pet.AddComponent<CanDragPlayer>().PlayerDrag = ik;
        string drags = "";
        pc.DragEvent += (s, e) => drags += e;
        // Run and ActionType are set beforehand so that beginning a drag can be seen clearing
        // them, with ActionType set to -1.
        ani.SetBool("Run", true); ani.SetInteger("ActionType", 3);
        Host.Frame();

        EventTrigger.Send(pet, EventTriggerType.BeginDrag);
        Assert.False(aim.enabled || agent.enabled || ik.PlayerTree.enabled || ani.GetBool("Run"));
        Assert.True(ik.SelectCircle.activeSelf && ani.GetBool("Drag"));
        Assert.Equal(-1, ani.GetInteger("ActionType"));

        EventTrigger.Send(pet, EventTriggerType.EndDrag);
        // The DragEvent arguments, concatenated in order, read "10" after one drag.
        Assert.Equal("10", drags);
        Assert.False(ik.SelectCircle.activeSelf || ani.GetBool("Drag"));
        Assert.True(ik.PlayerTree.enabled && aim.enabled && agent.enabled);

        // Off the NavMesh, beginning a drag is expected to leave the agent enabled.
        agent.isOnNavMesh = false;
        EventTrigger.Send(pet, EventTriggerType.BeginDrag);
        Assert.True(agent.enabled);
    }

    [Fact]
    public void FoamUpToTwentyRinsedCleansThePet()
    {
        var state = Make<PlayerStateManager>();
        // From this value each popped bubble is expected to add 2 to cleanliness: 62 after one and
        // 100 after all twenty.
        state.ChangeValueClean(60, false);
        var foam = Make<FoamFactory>();
        foam.foam = new[] { new GameObject() };
        Transform body = new GameObject().transform;
        Host.Frame();
        // Counts the bubbles under body, leaving out body's own Transform.
        System.Func<int> bubbles = () => body.GetComponentsInChildren<Transform>().Length - 1;

        foam.ProductFoam(body, Vector3.zero);
        // A point only 0.15 from the first bubble adds nothing, so foam needs more spacing than
        // that.
        foam.ProductFoam(body, new Vector3(0.15f, 0, 0));
        Assert.Equal(1, bubbles());
        // The 24 more points, 0.25 apart, would make 25 bubbles, but the count stops at 20: the
        // origin plus points 1 to 19.
        for (int i = 1; i < 25; i++) foam.ProductFoam(body, new Vector3(i * 0.25f, 0, 0));
        Assert.Equal(20, bubbles());

        foam.DestoryFoam(Vector3.zero);
        Host.Frame();
        Assert.Equal(19, bubbles());
        Assert.Equal(62, state.PlayerValueClean);
        // A point far from every bubble pops none and leaves cleanliness unchanged.
        foam.DestoryFoam(new Vector3(100, 100, 0.1f));
        Host.Frame();
        Assert.Equal(19, bubbles());
        Assert.Equal(62, state.PlayerValueClean);
        // These 19 points are exactly where the remaining bubbles sit, so all are popped.
        for (int i = 1; i < 20; i++) foam.DestoryFoam(new Vector3(i * 0.25f, 0, 0));
        Host.Frame();
        Assert.Equal(0, bubbles());
        Assert.Equal(100, state.PlayerValueClean);
    }
}
