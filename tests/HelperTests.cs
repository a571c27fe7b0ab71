/*
 * Covers the helper libraries: collection cloning and variants, vector extensions, path and random
 * helpers, mouse picking in 2D and 3D, the virtual camera glide, and the LiteFSM state machine.
 * The picking tests rest on the box queries in Physics2D and Physics. A 2D point or circle query
 * returns every enabled box within the radius, in the order Engine.Live yields them. A 3D cast
 * returns hits sorted nearest first and filtered by layer mask. The random tests check only ranges
 * and invariants, and the draws inside them repeat where one draw could pass by chance.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyletix.Cameras;
using Cyletix.Clone;
using Cyletix.Extensions;
using RedBlueGames.LiteFSM;
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
    /// <summary>
    /// Each copy method stamps its result with its own kind, so a test can tell which path produced
    /// an element.
    /// </summary>
    class Item : IClone<Item>, IVariant<Item>
    {
        public string kind = "source";

        public Item Clone() => new Item { kind = "clone" };
        public Item Variant() => new Item { kind = "variant" };
    }

    [Fact]
    public void CloneAndVariantCopyEachCollectionThroughItsItems()
    {
        var items = new List<Item> { new Item(), new Item() };
        // Lists and sets copy each item through its Clone or Variant.
        Assert.All(items.Clone(), i => Assert.Equal("clone", i.kind));
        Assert.All(items.Variant(), i => Assert.Equal("variant", i.kind));
        Assert.All(new HashSet<Item>(items).Clone(), i => Assert.Equal("clone", i.kind));
        Assert.All(new HashSet<Item>(items).Variant(), i => Assert.Equal("variant", i.kind));
        // A dictionary variant applies Variant to keys and values alike, so the single entry reads
        // variant on both sides.
        var byItem = new Dictionary<Item, Item> { [items[0]] = items[1] }.Variant().Single();
        Assert.Equal(("variant", "variant"), (byItem.Key.kind, byItem.Value.kind));
        var sorted = new SortedDictionary<int, Item> { [2] = items[0], [1] = items[1] }.Clone();
        // Keys inserted as 2 then 1 come out as 1, 2 in the copy.
        Assert.Equal(new[] { 1, 2 }, sorted.Keys);
        Assert.All(sorted.Values, i => Assert.Equal("clone", i.kind));

        // Items with neither interface are copied as they are.
        var shared = new[] { "a" }.ToList();
        // A string has neither interface, so the element is the same instance. The list itself is
        // still a new list.
        Assert.Same(shared[0], shared.Clone()[0]);
        Assert.NotSame(shared, shared.Variant());
        Assert.Equal(new Dictionary<int, int> { [1] = 2 }, new Dictionary<int, int> { [1] = 2 }.Clone());
        // TryGetClone clones an item that implements IClone and returns anything else unchanged.
        Assert.Equal("clone", CloneVariantUtils.TryGetClone(items[0]).kind);
        Assert.Same(shared[0], CloneVariantUtils.TryGetClone(shared[0]));

        // A null source gives an empty collection.
        Assert.Empty(((List<Item>)null).Clone());
        Assert.Empty(((HashSet<Item>)null).Variant());
        Assert.Empty(((Dictionary<int, Item>)null).Clone());
        Assert.Empty(((SortedDictionary<int, Item>)null).Variant());
    }

    [Fact]
    public void VectorExtensionsSwizzleClampProjectAndCopy()
    {
        var v = new Vector3(1, 2, 3);
        // The two-letter swizzles pick those components in that order.
        Assert.Equal((new Vector2(1, 2), new Vector2(2, 3), new Vector2(1, 3)), (v.xy(), v.yz(), v.xz()));
        // Scalar bounds clamp each component separately.
        Assert.Equal(new Vector3(0, 0.5f, 1), new Vector3(-5, 0.5f, 9).Clamp(0, 1));
        // Per-axis bounds: x is held to 0 and z to 2, while y stays within 0 to 5.
        Assert.Equal(new Vector3(0, 2, 2), v.Clamp(Vector3.zero, new Vector3(0, 5, 2)));
        Assert.Equal(new Vector2(0, 1), new Vector2(-5, 9).Clamp(0, 1));
        // (3,4,0) has length 5, above the maximum of 2. Scaling by 2/5 gives (1.2,1.6,0).
        Near(new Vector3(1.2f, 1.6f, 0), new Vector3(3, 4, 0).ClampMagnitude(0, 2));
        // (0.3,0.4,0) has length 0.5, below the minimum of 1. It is doubled to (0.6,0.8,0).
        Near(new Vector3(0.6f, 0.8f, 0), new Vector3(0.3f, 0.4f, 0).ClampMagnitude(1, 2));
        // The zero vector stays zero although it is below the minimum.
        Assert.Equal(Vector3.zero, Vector3.zero.ClampMagnitude(1, 2));
        Near(new Vector2(3, 4), new Vector2(6, 8).ClampMagnitude(0, 5));
        // The direction is not normalised: dot((2,3,0),(0,2,0)) = 6, and 6 × (0,2,0) = (0,12,0).
        Assert.Equal(new Vector3(0, 12, 0), new Vector3(2, 3, 0).GetOnDirection(new Vector3(0, 2, 0)));
        Assert.Equal(new Vector2(2, 0), new Vector2(2, 3).GetOnDirection(new Vector2(1, 0)));
        Assert.Equal(new Vector3(7, 8, 9), v.GetSetX(7).GetSetY(8).GetSetZ(9));
        Assert.Equal(new Vector2(7, 8), new Vector2(1, 2).GetSetX(7).GetSetY(8));
        Assert.Equal(new Vector3(2, 4, 6), v.GetAddX(1).GetAddY(2).GetAddZ(3));
        // The chained GetSet and GetAdd calls leave v itself untouched.
        Assert.Equal(new Vector3(1, 2, 3), v);
    }

    [Fact]
    public void PathHelperFindsEveryResourcesFolderAndCombinesWithSlashes()
    {
        // A fresh random folder, so earlier runs and other tests cannot add folders to the search.
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // One Resources folder nested inside another, and one lower-case name that must not match.
        foreach (var dir in new[] { "A/Resources", "B/Resources/Resources", "C/resources" })
            Directory.CreateDirectory(Path.Combine(root, dir));
        File.WriteAllText(Path.Combine(root, "file.txt"), "");
        Application.dataPath = root;

        var found = PathHelper.GetResourcesDirectories().Select(d => Path.GetRelativePath(root, d)).OrderBy(d => d);

        // Both nested Resources folders are found, and the lower-case resources folder is not.
        Assert.Equal(new[] { "A/Resources", "B/Resources", "B/Resources/Resources" }, found);
        Assert.True(PathHelper.PathIsDirectory(root));
        Assert.False(PathHelper.PathIsDirectory(Path.Combine(root, "file.txt")));
        Assert.Equal("a/b/c", PathHelper.Combine("a", "b", "c"));
        // Removes the temporary tree the test created.
        Directory.Delete(root, true);
    }

    [Fact]
    public void PathHelperLogsAndSkipsAFolderItCannotRead()
    {
        // This folder is never created, so it cannot be read.
        Application.dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string[] found = null;

        // The read failure is logged and an empty array is returned rather than an exception.
        Assert.Contains("couldn't be read from", Output(() => found = PathHelper.GetResourcesDirectories()));
        Assert.Empty(found);
    }

    [Theory]
    [InlineData(0, false, "Standard.asset")]
    [InlineData(2, true, "SpellBook/Pages/Standard")]
    [InlineData(9, false, "Assets/Resources/SpellBook/Pages/Standard.asset")]
    public void GetSubPathKeepsDepthFoldersAboveTheLast(int depth, bool removeExtension, string expected)
    {
        // Depth 0 keeps only the file name. Depth 2 keeps SpellBook and Pages above it and drops
        // .asset. A depth past the folders available keeps the whole path.
        Assert.Equal(expected, PathHelper.GetSubPath("Assets/Resources/SpellBook/Pages/Standard.asset", depth, removeExtension));
    }

    [Fact]
    public void RandomHelperDrawsWithinItsRanges()
    {
        // A rate of 0 must always fail and a rate above 1 must always succeed.
        Assert.False(RandomHelper.GetRandomRateResult(0));
        Assert.True(RandomHelper.GetRandomRateResult(1.1f));
        Assert.InRange(RandomHelper.RangeFromVector2(new Vector2(2, 3)), 2, 3);
        Assert.InRange(RandomHelper.Range(new Cyletix.Range { from = -3, to = -2 }), -3, -2);
        // Each component is drawn within plus or minus its extent, so a zero extent gives exactly
        // zero.
        var inCube = RandomHelper.Vector3(new Vector3(1, 2, 0));
        Assert.True(System.Math.Abs(inCube.x) <= 1 && System.Math.Abs(inCube.y) <= 2 && inCube.z == 0);
        // A centre of x 10 with size 2 bounds x to the range 9 to 11.
        var inBounds = RandomHelper.RandomPositionInBounds(new Bounds(new Vector3(10, 0, 0), new Vector3(2, 2, 2)));
        Assert.InRange(inBounds.x, 9, 11);
        // The small margin above 2 allows rounding at the rim.
        Assert.InRange((RandomHelper.RandomPositionInCircle(new Vector2(5, 5), 2) - new Vector3(5, 5, 0)).magnitude, 0, 2.0001f);
        // A curve that is 1 everywhere puts every draw on the rim, at distance 2.
        var rim = RandomHelper.RandomPositionInCircle(Vector2.zero, 2, new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1)));
        Assert.Equal(2, rim.magnitude, 1e-4f);
        var shuffled = Enumerable.Range(0, 20).ToArray();
        shuffled.Shuffle();
        // Shuffle works in place, and sorting the result must give back the same 20 numbers.
        Assert.Equal(Enumerable.Range(0, 20), shuffled.OrderBy(i => i));
    }

    [Fact]
    public void RandomChooseNeverPicksAnExclude()
    {
        for (int i = 0; i < 20; i++)
        {
            // With 3 and 1 excluded, only 2 can be chosen. The loop repeats because a single draw
            // could hit it by chance.
            Assert.Equal(2, RandomHelper.RandomChoose(new[] { 1, 2, 3 }, new[] { 3, 1 }));
            Assert.Equal("b", RandomHelper.RandomChoose(new[] { "a", "b" }, "a"));
        }
        // With nothing left to choose, the result is null.
        Assert.Null(RandomHelper.RandomChoose(new string[0], "a"));
        Assert.Contains(RandomHelper.RandomChoose(new[] { 4, 5 }), new[] { 4, 5 });
    }

    /// <summary>
    /// A 1280 by 720 screen and a camera tagged MainCamera, so the overloads without a camera
    /// argument can find it.
    /// </summary>
    static Camera MainCamera()
    {
        Screen.width = 1280;
        Screen.height = 720;
        var cam = new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static T Box<T>(Vector3 position) where T : Component
    {
        var box = new GameObject().AddComponent<T>();
        box.transform.position = position;
        return box;
    }

    [Fact]
    public void MouseHelperFindsWhatLiesUnderTheMouseIn2D()
    {
        var cam = MainCamera();
        // 72 pixels a unit: 5 units is half of 720.
        Input.mousePosition = new Vector3(640 + 72, 360, 0);
        // far spans x from 0.9 to 1.9 and near from 0.6 to 1.6, so the point at x 1 lies inside
        // both.
        var far = Box<BoxCollider2D>(new Vector3(1.4f, 0, 0));
        var near = Box<BoxCollider2D>(new Vector3(1.1f, 0, 0));

        Near(new Vector3(1, 0, 0), MouseHelper.GetMouseWorldPosition2D(cam));
        Assert.Equal(new Collider2D[] { far, near }, MouseHelper.FindCollider2DUnderMouse(cam));
        Assert.Same(near, MouseHelper.FindUnderMouse2D<BoxCollider2D>(cam));
        Assert.Equal(new[] { far, near }, MouseHelper.FindAllUnderMouse2D<BoxCollider2D>(cam));
    }

    [Fact]
    public void MouseHelperFirstNearestAndMissesIn2D()
    {
        var far = Box<BoxCollider2D>(new Vector3(1.4f, 0, 0));
        var near = Box<BoxCollider2D>(new Vector3(1.1f, 0, 0));
        var wide = Box<BoxCollider2D>(new Vector3(3, 0, 0));

        // With the last argument false, the first box found, far, is returned. The default picks
        // near, the closer one.
        Assert.Same(far, MouseHelper.FindAtPosition2D<BoxCollider2D>(new Vector2(1, 0), 0, false));
        Assert.Same(near, MouseHelper.FindAtPosition2D<BoxCollider2D>(new Vector2(1, 0)));
        // wide spans x from 2.5 to 3.5, so its gap from x 1 is 1.5, inside a radius of 1.6.
        Assert.Equal(new[] { far, near, wide }, MouseHelper.FindAllAtPosition2D<BoxCollider2D>(new Vector2(1, 0), 1.6f));
        Assert.Null(MouseHelper.FindAtPosition2D<BoxCollider2D>(new Vector2(9, 9), 1));
        // No collider there is a Camera, so the lookup gives null.
        Assert.Null(MouseHelper.FindAtPosition2D<Camera>(new Vector2(1, 0)));
        Assert.Empty(MouseHelper.FindAllAtPosition2D<BoxCollider2D>(new Vector2(9, 9)));
        Assert.Empty(MouseHelper.FindCollider2DAtPosition(new Vector2(9, 9), 1));
    }

    [Fact]
    public void MouseHelperFindsCollidersAlongTheMouseRayIn3D()
    {
        var cam = MainCamera();
        // The screen centre sends the ray straight along +z from the camera.
        Input.mousePosition = new Vector3(640, 360, 0);
        var near = Box<BoxCollider>(Vector3.zero);
        var far = Box<BoxCollider>(new Vector3(0, 0, 5));
        far.gameObject.layer = 3;
        // beside spans x from 0.3 to 1.3. The thin ray misses it, but a sphere of radius 0.5
        // reaches it across the 0.3 gap.
        var beside = Box<BoxCollider>(new Vector3(0.8f, 0, 2));

        var ray = MouseHelper.GetMouseRay(cam);
        Assert.Equal((new Vector3(0, 0, -10), Vector3.forward), (ray.origin, ray.direction));
        // Without a mask the nearest hit wins. A mask of layer 3 alone leaves only far.
        Assert.Same(near, MouseHelper.FindColliderUnderMouse());
        Assert.Same(far, MouseHelper.FindColliderUnderMouse(1 << 3));
        Assert.Equal(new Collider[] { near, far }, MouseHelper.FindColliderAtRay(ray));
        Assert.Equal(new Collider[] { near, beside, far }, MouseHelper.FindColliderAtRay(ray, 0.5f));
        List<BoxCollider> found = null;
        Assert.Equal(new[] { far, near }, MouseHelper.FindAllUnderMouse(cam, ref found));
    }

    [Fact]
    public void MouseHelperMissesIn3DBeyondTheMaskOrDistance()
    {
        var cam = MainCamera();
        Input.mousePosition = new Vector3(640, 360, 0);
        var near = Box<BoxCollider>(Vector3.zero);
        Box<BoxCollider>(new Vector3(0, 0, 5));

        Assert.Null(MouseHelper.FindColliderUnderMouse(1 << 4, 100, cam));
        // near's front face at z -0.5 is 9.5 from the camera, beyond the limit of 9.
        Assert.Null(MouseHelper.FindColliderUnderMouse(9f));
        var aside = new GameObject().AddComponent<Camera>();
        aside.transform.position = new Vector3(50, 0, -10);
        // A camera at x 50 sends its ray far from every box.
        Assert.Null(MouseHelper.FindColliderUnderMouse(100, aside));
        var found = new List<BoxCollider> { near };
        // A limit of 12 reaches near at 9.5 but not far, whose face is 14.5 away. near appears
        // once although found already held it.
        Assert.Equal(new[] { near }, MouseHelper.FindAllUnderMouse(cam, ref found, 12));
        // A mouse at the screen corner sends the ray past both boxes.
        Input.mousePosition = new Vector3(0, 0, 0);
        Assert.Empty(MouseHelper.FindAllUnderMouse(cam, ref found, 100, 1));
    }

    [Fact]
    public void VirtualCameraGlidesToItsTargetAndSnapsWhenActivated()
    {
        var helper = new VirtualCameraHelper { vCam = new GameObject().transform };
        helper.vCam.position = new Vector3(0, 1, 0);
        // Initialize runs after vCam is set and positioned, and before a target is given.
        helper.Initialize();
        helper.SetTargetPosition(new Vector3(10, 1, 0));

        // Forty frames of 0.05 seconds, with Update called after each.
        var path = Enumerable.Range(0, 40).Select(_ => { Engine.Frame(0.05f); helper.Update(); return helper.vCam.position.x; }).ToList();
        // The x path must rise strictly and never pass 10, a glide without overshoot.
        Assert.True(path.Zip(path.Skip(1)).All(p => p.First < p.Second && p.Second <= 10), string.Join(", ", path));
        // After six frames, or 0.3 seconds, the camera must be partway, between 3 and 8.
        Assert.InRange(path[5], 3, 8);
        Near(new Vector3(10, 1, 0), helper.CurrentPosition);

        // Deactivating hides the camera and leaves its position where it was.
        helper.SetActive(false, new Vector3(-5, 2, 0));
        Assert.False(helper.vCam.gameObject.activeSelf);
        Near(new Vector3(10, 1, 0), helper.vCam.position);
        // Reactivating moves the camera straight to the given position after one update instead of
        // gliding there.
        helper.SetActive(true, new Vector3(-5, 2, 0));
        Engine.Frame(0.05f);
        helper.Update();
        Assert.True(helper.vCam.gameObject.activeSelf);
        Near(new Vector3(-5, 2, 0), helper.vCam.position);
    }

    enum Phase { Idle, Run, Jump }

    /// <summary>
    /// Idle and Run log every callback. Jump has none, so entering or leaving it writes nothing.
    /// </summary>
    class Reflector : IStateReflector<Phase>
    {
        public readonly List<string> log = new List<string>();

        public State<Phase>[] GetStates() => new[]
        {
            Logged(Phase.Idle),
            Logged(Phase.Run),
            new State<Phase>(Phase.Jump),
        };

        State<Phase> Logged(Phase id) => new State<Phase>(id, p => log.Add($"{id} enter from {p}"), n => log.Add($"{id} exit to {n}"),
            () => log.Add($"{id} update"), () => log.Add($"{id} fixed"), () => log.Add($"{id} late"));
    }

    [Fact]
    public void StateMachineChangesStatesAndRunsOnlyTheCurrentOne()
    {
        var reflector = new Reflector();
        // Starting in Idle runs Idle's enter with Idle as the previous state, the first entry in
        // the log.
        var machine = new StateMachine<Phase>(reflector, Phase.Idle);
        machine.Update();
        machine.ChangeState(Phase.Run);
        // Only the current state's fixed and late handlers run, here Run's.
        machine.FixedUpdate();
        machine.LateUpdate();
        machine.ChangeState(Phase.Jump);
        machine.Update();
        // Jump adds nothing of its own, so Run's exit is followed directly by Idle entering from
        // Jump.
        machine.ChangeState(Phase.Idle);

        Assert.Equal(new[]
        {
            "Idle enter from Idle", "Idle update",
            "Idle exit to Run", "Run enter from Idle", "Run fixed", "Run late",
            "Run exit to Jump",
            "Idle enter from Jump",
        }, reflector.log);
    }
}
