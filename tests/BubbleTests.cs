/*
 * Exercises a moving bubble board: each test places bubbles into cells of a MoveBubbleGrid with B,
 * drives frames through Host, then checks the grid's contents, the bubbles' positions or the
 * board's rotation. The grid's queries and the rotation react to the static CommonDataBubble game
 * type, add type and move-mode flag. The constructor resets these statics, and tests change them
 * mid-test to switch which bubbles count and whether the board turns.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;
using T = Bubble.Type;

public class BubbleTests : SceneTest
{
    /// <summary>
    /// Board under test, made by the constructor and emptied with ResetBox before any bubble is
    /// placed.
    /// </summary>
    readonly MoveBubbleGrid grid;

    public BubbleTests()
    {
        // Both game-type statics start at zero and move mode starts off, because the statics
        // outlive a single test and the assertions below depend on these starting values.
        CommonDataBubble.current_game_addType = CommonDataBubble.current_game_type = 0;
        CommonDataBubble.moveModeAlive = false;
        grid = Make<MoveBubbleGrid>("Board");
        grid.ResetBox();
    }

    /// <summary>
    /// Places a bubble of the given type in cell (r, c), parented to the board at local (x, y). The
    /// rotation test tags some bubbles "poolBall" and checks that those end up despawned into the
    /// pool, while untagged ones are destroyed.
    /// </summary>
    Bubble B(int r, int c, T type, float x = 0, float y = 0, string tag = "Untagged")
    {
        var b = Make<Bubble>();
        b.type = type;
        b.tag = tag;
        b.transform.parent = grid.transform;
        b.transform.localPosition = new Vector3(x, y);
        grid.Set(r, c, b);
        return b;
    }

    /// <summary>
    /// Positive angles here mean a turn about Vector3.back.
    /// </summary>
    void Turned(float angle) { Assert.True(grid.transform.rotation == Quaternion.AngleAxis(angle, Vector3.back)); }

    [Fact]
    public void GridKeepsBubblesAndNamesTheColoursOfItsRows()
    {
        // Tagged "moveball" so the resets at the end can be told apart: the ball survives a
        // ResetBox with add type 0 and is gone after one with add type 2.
        GameObject ball = new GameObject { tag = "moveball" };
        Bubble top = B(0, 0, T.Color1);
        B(1, 0, T.Color3); B(2, 0, T.Color2); B(5, 0, T.Color6); B(6, 0, T.Color4); B(7, 0, T.Color15);
        B(9, 0, T.Color5); B(9, 1, T.Color5);
        // Corner cell of the board: with nine bubbles placed, MaxRow reports 11, this bubble's
        // row. Removing it drops MaxRow to 9, the next occupied row.
        B(G.moverows - 1, G.movecols - 1, T.Color8);
        // Row moverows is one past the end, so Get does not clamp it and throws instead.
        Assert.Throws<System.IndexOutOfRangeException>(() => grid.Get(G.moverows, 0));
        Assert.Same(top, grid.Get(new Index(0, 0)));
        Assert.Equal((9, 11), (grid.Count, grid.MaxRow));
        grid.Remove(new Index(G.moverows - 1, G.movecols - 1));
        Assert.Equal((8, 9), (grid.Count, grid.MaxRow));

        // With both types at 0, only Color5 (row 9) and Color4 (row 6) count as unique types, in
        // that order; Color15 in row 7 is not among them.
        Assert.Equal(new[] { T.Color5, T.Color4 }, grid.GetAllUniqueTypes());
        Assert.Equal(new[] { T.Color5, T.Color5, T.Color4, T.Color6, T.Color2 }, grid.GetAllBubbleCanMoveTo().Select(b => b.type));
        Assert.Equal(new[] { T.Color4, T.Color5 }, grid.GetAllWindowShowUniqueTypes());
        // Add type 1 widens the unique types to six colours, from row 9 down to row 0, still
        // without Color15.
        CommonDataBubble.current_game_addType = CommonDataBubble.current_game_type = 1;
        Assert.Equal(new[] { T.Color5, T.Color4, T.Color6, T.Color2, T.Color3, T.Color1 }, grid.GetAllUniqueTypes());
        CommonDataBubble.current_game_type = 4;
        // With game type 4, seven of the eight remaining bubbles are movable.
        Assert.Equal(7, grid.GetAllBubbleCanMoveTo().Count);

        grid.ResetBox();
        Host.Frame();
        // The frame lets the destroyed bubbles go; an empty grid reports MaxRow -1.
        Assert.Equal((0, -1), (grid.Count, grid.MaxRow));
        Assert.True(ball);
        CommonDataBubble.current_game_addType = 2;
        grid.ResetBox();
        Host.Frame();
        Assert.False(ball);
    }

    [Fact]
    public void ShakeMovesNearBubblesAndSpringsBack()
    {
        // Six bubbles at distinct x, so each has its own spot to return to: the tapped cell (5,5),
        // (5,7) and (5,8) to its right, (2,5) and (1,5) above it, and a Color54 bubble at (4,4).
        Bubble[] bs = { B(5, 5, T.Color1, 1), B(5, 7, T.Color1, 2), B(5, 8, T.Color1, 3), B(2, 5, T.Color1, 4), B(1, 5, T.Color1, 5), B(4, 4, T.Color54, 6) };
        Vector3[] spots = bs.Select(b => b.transform.localPosition).ToArray();
        // Runs a shake and records which bubbles have left their spots 0.2 s in. It then asserts
        // that, one second later, every bubble is back exactly on its spot.
        bool[] Moved(System.Action shake)
        {
            shake();
            Host.Run(0.2f);
            bool[] moved = bs.Select((b, i) => b.transform.localPosition != spots[i]).ToArray();
            Host.Run(1f);
            Assert.Equal(spots, bs.Select(b => b.transform.localPosition));
            return moved;
        }
        // The plain shake moves (5,5), (5,7) and (2,5) but not the farther (5,8) or (1,5), and
        // skips the Color54 bubble; the rotating shake moves that one too.
        Assert.Equal(new[] { true, true, false, true, false, false }, Moved(() => grid.BullShake(new Index(5, 5), new LBRect())));
        Assert.Equal(new[] { true, true, false, true, false, true }, Moved(() => grid.BullShakeRotate(new Index(5, 5), new LBRect())));
    }

    [Fact]
    public void BoardTurnsPopsBubblesPastTheWallsAndDropsTheUnjoined()
    {
        BubbleManager manager = Make<BubbleManager>("Controller");
        // The boom effect is registered under an "fx" tag, so pops can be counted by finding
        // tagged objects.
        Resources.Register(G.effect_boom2, new GameObject { tag = "fx" });
        var pool = new GameObject();
        // The pool is inactive while SpawnPool is added, so the component's Awake runs only on
        // activation, after poolName is set.
        pool.SetActive(false);
        pool.AddComponent<SpawnPool>().poolName = "poolBall";
        pool.SetActive(true);
        grid.gameObject.AddComponent<MoveRotateControl>();
        var level = grid.gameObject.AddComponent<RoundedMoveLevel>();
        var rect = new LBRect { left = -150, right = 150, top = 1000 };
        B(0, 5, T.Color1, 0, 64); B(1, 5, T.Color1, 0, 128); B(4, 5, T.Color1, 0, -64); B(5, 5, T.Color1, 0, -128);
        Bubble popped = B(2, 5, T.Color1, 0, 192, "poolBall"), fallen = B(3, 4, T.Color1, -64, 192, "poolBall");
        Bubble popped2 = B(6, 5, T.Color1, 0, -192), fallen2 = B(7, 6, T.Color1, 64, -192);
        // Past the wall and overlapping a bubble that stays; an overlapping pair inside the walls.
        Bubble edge = B(8, 0, T.Color1, 125, 0, "poolBall"), near = B(9, 0, T.Color1, 66, 0);
        Bubble[] pair = { B(10, 0, T.Color1, -50, 20), B(10, 1, T.Color1, -50, -20) };
        Host.Frame();

        level.RotateMove(new Vector3(-100, 100), new Vector3(-100, 0), rect, grid);
        // None of these three half-second phases leaves the board turned, as Turned(0) shows. Only
        // with add type back at 1 and move mode on does the turn finish at 45 degrees within four
        // seconds.
        CommonDataBubble.moveModeAlive = true;
        CommonDataBubble.current_game_addType = 1;
        Host.Run(0.5f);
        manager.costCoin = true;
        CommonDataBubble.moveModeAlive = false;
        Host.Run(0.5f);
        CommonDataBubble.moveModeAlive = true;
        CommonDataBubble.current_game_addType = 2;
        Host.Run(0.5f);
        Turned(0);
        CommonDataBubble.current_game_addType = 1;
        Host.Run(4f);
        Turned(45);
        // Six of the twelve bubbles remain: the four column bubbles, near, and one of the pair.
        Assert.Equal(6, grid.Count);
        // Pool-tagged bubbles are despawned, meaning they are reparented under the pool and
        // deactivated instead of destroyed.
        Assert.All(new[] { popped, fallen, edge }, b => Assert.Equal((pool.transform, false), (b.transform.parent, b.gameObject.activeSelf)));
        Assert.Equal(3, pool.GetComponent<SpawnPool>().despawned.Count);
        // Untagged bubbles that pop or fall are destroyed.
        Assert.False(popped2 || fallen2);
        Assert.True(near && pair[0] ^ pair[1]);
        GameObject[] fx = GameObject.FindGameObjectsWithTag("fx");
        // Four effects spawn, one of them exactly where popped was.
        Assert.Equal(4, fx.Length);
        Assert.Contains(fx, e => Vector3.Distance(e.transform.position, popped.transform.position) < 0.01f);

        // After Reset the board is square again. A drag on the right side turns the other way, and
        // a second RotateMove issued 0.2 s into the first brings the total to -90 degrees.
        level.Reset();
        Turned(0);
        level.RotateMove(new Vector3(100, 100), new Vector3(100, 0), rect, grid);
        Host.Run(0.2f);
        level.RotateMove(new Vector3(100, 100), new Vector3(100, 0), rect, grid);
        Host.Run(4f);
        Turned(-90);
    }

    [Fact]
    public void ScoreShowsThreeDigitsAndFloatsUp()
    {
        // Ten distinct sprites, so each shown digit can be read back as its index in the array.
        Sprite[] digits = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();
        FractionScript score = null;
        foreach (int n in new[] { 7, 42, 356 })
        {
            score = Make<FractionScript>();
            score.sprite_array = digits;
            SpriteRenderer[] d = { score.bullemanage01 = Make<SpriteRenderer>(), score.bullemanage02 = Make<SpriteRenderer>(), score.bullemanage03 = Make<SpriteRenderer>() };
            score.setNumber(n);
            // Hundreds digit first, zero padded: 7 reads "007", 42 reads "042".
            Assert.Equal(n.ToString("000"), string.Concat(d.Select(r => System.Array.IndexOf(digits, r.sprite))));
        }
        // Only the last score is checked; it rises 40 units in each quarter second.
        Host.Run(0.25f, 0.05f);
        Assert.Equal(40, score.transform.position.y);
        Host.Run(0.25f, 0.05f);
        Assert.Equal(80, score.transform.position.y);
    }
}
