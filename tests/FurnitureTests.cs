/*
 * Tests the furniture flow, in which a tab button or a tapped object runs a ReactionCollection
 * holding a ReplacFurnitureReaction. That reaction opens the shared UIFurnitureInfo panel, and
 * picking an entry either puts a material on every target or swaps in a prefab clone under each
 * target. The constructor builds that panel with three item slots and a SoundsManager that has a
 * click clip. Helpers register resources by path, build data assets and reactions, and Pick drives
 * the whole path from tab click to pick. The tests cover the saved choice, dress-room slots,
 * unlock levels, delayed reactions, outdoor pairs and type and room names.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using FT = ReplacFurnitureReaction.FurnitureType;
using Room = PlayerStateManager.Room;

public class FurnitureTests : SceneTest
{
    /// <summary>
    /// The tests read which entries are offered from the active flags of _game_obj and
    /// _furniture_items.
    /// </summary>
    readonly UIFurnitureInfo info;
    readonly SoundsManager sounds;

    public FurnitureTests()
    {
        info = Make<UIFurnitureInfo>();
        info._game_obj = new GameObject();
        info._game_obj.SetActive(false);
        // Three slots are made so that a two-entry reaction leaves the third slot visibly hidden.
        info._furniture_items = new[] { new GameObject(), new GameObject(), new GameObject() };
        sounds = Make<SoundsManager>();
        // ButtonClick is expected to load ButtonClickClip into this source, so both must exist
        // before any tab is clicked.
        sounds.SoundSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.ButtonClickClip = new AudioClip();
    }

    /// <summary>
    /// Counts ImmediateReaction runs, so the delay test can check that nothing fired before the
    /// delay ran out.
    /// </summary>
    class Later : DelayedReaction { public int done; protected override void ImmediateReaction() => done++; }

    /// <summary>
    /// Returns the registered material itself, so tests can compare a renderer's material to it by
    /// reference.
    /// </summary>
    static Material M(string path) => Resources.Register(path, new Material());
    /// <summary>
    /// s sets the entry's selected flag and l its unlock level, and every entry is marked.
    /// </summary>
    static FurnitureMetialData Md(string path, bool s = false, int l = 0)
    {
        var d = ScriptableObject.CreateInstance<FurnitureMetialData>();
        d.furniture_material = path; d.furniture_is_slelect = s; d.furniture_unlocklevel = l; d.furniture_is_mark = true;
        return d;
    }
    static FurnitureGameObjectData Gd(string path) { var d = ScriptableObject.CreateInstance<FurnitureGameObjectData>(); d.furniture_gameobj = path; return d; }
    static GameObject Target() { var g = new GameObject(); g.AddComponent<MeshRenderer>(); return g; }
    static Material Mat(GameObject g) => g.GetComponent<MeshRenderer>().material;
    /// <summary>
    /// GetComponentsInChildren lists the root's own Transform first, so skipping one leaves only
    /// its descendants.
    /// </summary>
    static Transform[] Under(GameObject g) => g.GetComponentsInChildren<Transform>().Skip(1).ToArray();

    static ReplacFurnitureReaction R(Room room, FT type, FurnitureData[] d, params GameObject[] t)
    {
        var r = ScriptableObject.CreateInstance<ReplacFurnitureReaction>();
        r.room = room; r.currentFurnitureType = type; r.furnituredatas = d; r.replacefurnitureparent = t;
        return r;
    }

    static ReactionCollection C(params Reaction[] r) { var c = Make<ReactionCollection>(); c.reactions = r; return c; }

    /// <summary>
    /// Tabs that share a parent are siblings, which is how one tab's sprite is expected to reset
    /// when another is clicked.
    /// </summary>
    static UIFurnitureButton Tab(Transform tabs, ReactionCollection c)
    {
        var b = Make<UIButton>().gameObject.AddComponent<UIFurnitureButton>();
        b.transform.parent = tabs; b.replacefurniture = c;
        return b;
    }

    // Opens r from a tab and picks entry n.
    void Pick(ReplacFurnitureReaction r, int n = 0)
    {
        // Each call makes its own tab parent, so tabs from earlier Picks in the same test are not
        // siblings of this one.
        var tab = Tab(new GameObject().transform, C(r));
        Host.Frame();
        tab.ButtonClick();
        info.ClickFurnitureItem(n);
        Host.Frame();
    }

    [Fact]
    public void TabOpensPanelAndPickRestyles()
    {
        Material blue = M("Blue");
        Resources.Register("Lamp", new GameObject("Lamp"));
        GameObject t0 = Target(), t1 = Target();
        // This existing child on t0 is expected to be gone once the prefab entry is picked,
        // leaving only the clone.
        new GameObject().transform.parent = t0.transform;
        Transform tabs = new GameObject().transform;
        UIFurnitureButton other = Tab(tabs, null), tab = Tab(tabs, C(R(Room.LivingRoom, FT.Light, new FurnitureData[] { Md("Blue"), Gd("Lamp") }, t0, t1)));
        Host.Frame();
        // Clicking the other tab first and then clearing the clip proves that the second click
        // played the sound itself.
        other.ButtonClick();
        sounds.SoundSource.clip = null;
        tab.ButtonClick();
        Assert.Same(sounds.ButtonClickClip, sounds.SoundSource.clip);
        Assert.Equal(new[] { "ButtonDownSelect", "ButtonDown" }, new[] { tab, other }.Select(b => b.GetComponent<UIButton>().normalSprite));
        // The panel and two slots are shown, one for each of the two entries, and the third slot
        // stays hidden.
        Assert.Equal(new[] { true, true, true, false }, new[] { info._game_obj }.Concat(info._furniture_items).Select(i => i.activeSelf));
        info.ClickFurnitureItem(0);
        Assert.Equal(new[] { blue, blue }, new[] { Mat(t0), Mat(t1) });
        info.ClickFurnitureItem(1);
        Host.Frame();
        // The clone is only counted after a frame has run.
        Assert.Equal("Lamp(Clone)", Assert.Single(Under(t0)).name);
        info.Buttonback();
        Assert.False(info._game_obj.activeSelf);
    }

    [Fact]
    public void ChoiceIsKept()
    {
        Material b = M("B");
        // A and C start out flagged as selected, so picking index 1 must clear both flags and set
        // B's.
        FurnitureMetialData[] d = { Md("A", true), Md("B"), Md("C", true) };
        Pick(R(Room.BedRoom, FT.Floor, d, Target()), 1);
        Assert.Equal(new[] { false, true, false }, d.Select(x => x.furniture_is_slelect));
        Host.NewScene();
        GameObject t = Target();
        // This time there is no tab and no pick, only a new collection and one frame. B still
        // shows even though the fresh data flags A, so the choice survives a new scene apart from
        // the data assets.
        C(R(Room.BedRoom, FT.Floor, new[] { Md("A", true), Md("B") }, t));
        Host.Frame();
        Assert.Same(b, Mat(t));
    }

    [Fact]
    public void DressRoom()
    {
        Material body = M("Body"), fur = M("Fur"), blue = M("Blue");
        var pet = Make<SkinnedMeshRenderer>();
        // Skin is expected to replace material slot 0 and Eye slot 1.
        pet.materials = new[] { body, M("Eyes") };
        Pick(R(Room.DressRoom, FT.Skin, new[] { Md("Fur") }, pet.gameObject));
        Pick(R(Room.DressRoom, FT.Eye, new[] { Md("Blue") }, pet.gameObject));
        Assert.Equal(new[] { fur, blue }, pet.materials);
        foreach (FT type in new[] { FT.Hat, FT.Glasses })
        {
            var head = new GameObject();
            head.transform.position = Vector3.one;
            new GameObject().transform.parent = head.transform;
            // The reaction is expected to load the data path plus the AddHat or AddGlasses suffix,
            // so the prefab is registered as, for example, "Hat" + "_Hat".
            Resources.Register(type + "_" + type, new GameObject(type + "!"));
            ReplacFurnitureReaction r = R(Room.DressRoom, type, new[] { Gd(type + "") }, head);
            r.AddHat = "_Hat";
            r.AddGlasses = "_Glasses";
            Pick(r);
            Transform hat = Assert.Single(Under(head));
            // Although the head sits at (1,1,1), the clone must sit at local zero, and the
            // existing child must be gone.
            Assert.Equal((type + "!(Clone)", Vector3.zero), (hat.name, hat.localPosition));
        }
        // With this product name and a PlayerChangeSet present, entries carry unlock levels 1 and
        // 5. Picking entry 0 keeps Body and leaves Mark hidden, while picking entry 1 applies Fur
        // and shows Mark.
        Application.productName = "Talking Dog";
        var set = Make<PlayerChangeSet>();
        set.DogRender = pet;
        set.Mark = new GameObject();
        Pick(R(Room.DressRoom, FT.Skin, new[] { Md("Body", l: 1), Md("Fur", l: 5) }, pet.gameObject));
        Assert.Same(body, pet.materials[0]);
        Assert.False(set.Mark.activeSelf);
        info.ClickFurnitureItem(1);
        Assert.Same(fur, pet.materials[0]);
        Assert.True(set.Mark.activeSelf);
    }

    [Fact]
    public void TapRunsReactionsDelayedLater()
    {
        var later = ScriptableObject.CreateInstance<Later>();
        later.delay = 1;
        var piece = Make<Interactable>();
        // An empty data array is still enough to open the panel at once, while Later waits its
        // one-second delay.
        piece.defaultReactionCollection = C(R(Room.LivingRoom, FT.Sofa, new FurnitureData[0]), later);
        Host.Frame();
        piece.Interact();
        Assert.True(info._game_obj.activeSelf);
        // The pair of runs brackets the delay: 0.9 s is too early, and 1.1 s in total is enough.
        Host.Run(0.9f);
        Assert.Equal(0, later.done);
        Host.Run(0.2f);
        Assert.Equal(1, later.done);
    }

    [Fact]
    public void OutdoorPairs()
    {
        // Eight entries whose paths are the names of the registered materials Out0 to Out7.
        FurnitureMetialData[] d = Enumerable.Range(0, 8).Select(i => Md(M("Out" + i).name)).ToArray();
        GameObject a = Target(), b = Target();
        ReplacFurnitureReaction r = R(Room.OutDoor, FT.Floor, d, a, b);
        r.is_outdoor = true;
        info._furniture_items = d.Select(_ => new GameObject()).ToArray();
        // With is_outdoor set, entries pair up: only four slots show, and pick 3 puts entry 3 on
        // target a and entry 3 + 4 = 7 on target b.
        Pick(r, 3);
        Assert.Equal(4, info._furniture_items.Count(i => i.activeSelf));
        Assert.Equal(new[] { "Out3", "Out7" }, new[] { Mat(a).name, Mat(b).name });
    }

    [Fact]
    public void Names()
    {
        var r = ScriptableObject.CreateInstance<ReplacFurnitureReaction>();
        // Casts each enum index from 0 to 17, and later from 0 to 4, so the order of these names
        // must follow the declaration order of FurnitureType and Room.
        Assert.Equal("Bed,Bedding,Carpet,Decoration,Floor,IceBox,Light,Painting,Sofa,Table,Television,Wallpaper,Window,DayNight,Dress_Hat,Dress_Eye,Dress_Glass,Dress_Skin",
            string.Join(",", Enumerable.Range(0, 18).Select(i => { r.currentFurnitureType = (FT)i; return r.GetFurntureTypeName(); })));
        Assert.Equal("OutDoorRoom,LivingRoom,BedRoom,KitchenRoom,DressRoom",
            string.Join(",", Enumerable.Range(0, 5).Select(i => { r.room = (Room)i; return r.GetFurntureSceneName(); })));
    }
}
