/*
 * Exercises the gameplay and UI components one at a time. Each test builds game objects, attaches
 * a component through Add with a configure callback, steps simulated frames with Engine.Frame, and
 * then checks transforms, body velocities, screen state, generated meshes or console output.
 * Output captures what a call writes, and that is how scene loads, opened URLs and logged errors
 * are observed. Near compares vectors loosely where floating-point results are expected.
 */
using System.Linq;
using Cyletix;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ComponentTests : SceneTest
{
    [Fact]
    public void AutoMoveTravelsAlongItsRotatedDirectionAtADrawnSpeed()
    {
        // A speed range of 2 to 2 pins the drawn speed, so the distance travelled is exact.
        var mover = Add<AutoMove>(m => m.speedRange = new Vector2(2, 2));
        // A quarter turn about y takes forward to +x.
        mover.transform.rotation = new Quaternion(0, 0.70710677f, 0, 0.70710677f);

        Engine.Frame(0.5f);
        Engine.Frame(0.25f);

        // Frames of 0.5 and 0.25 seconds at speed 2 cover 1.5 units, all along +x after the turn.
        Near(new Vector3(1.5f, 0, 0), mover.transform.position);
    }

    [Fact]
    public void AutoMoveWithRigidbodySetsOneVelocityPreferringTheThreeDimensionalBody()
    {
        var both = new GameObject();
        var body = both.AddComponent<Rigidbody>();
        var flatBody = both.AddComponent<Rigidbody2D>();
        // localDirection (0,2,0) has length 2, yet the expected velocity is (0,3,0): the direction
        // is normalised and then scaled by the speed of 3. The flat case gives (4,0,0) to (3,0,0)
        // in the same way.
        Add<AutoMove>(m => { m.useRigidbody = true; m.speedRange = new Vector2(3, 3); m.localDirection = new Vector3(0, 2, 0); }, both);
        var flat = new GameObject();
        var onlyFlat = flat.AddComponent<Rigidbody2D>();
        Add<AutoMove>(m => { m.useRigidbody = true; m.speedRange = new Vector2(3, 3); m.localDirection = new Vector3(4, 0, 0); }, flat);

        Engine.Frame(0.5f);

        Near(new Vector3(0, 3, 0), body.velocity);
        // With both bodies on one object, only the 3D body is given a velocity.
        Near(Vector3.zero, flatBody.velocity);
        Near(new Vector3(3, 0, 0), onlyFlat.velocity);
        // With useRigidbody the transforms are expected not to move; only the velocities change.
        Near(Vector3.zero, both.transform.position);
        Near(Vector3.zero, flat.transform.position);
    }

    [Fact]
    public void AutoScaleHidesOnAwakeThenScalesInAlongTheCurve()
    {
        var go = new GameObject();
        go.transform.localScale = new Vector3(2, 4, 2);
        // A linear curve from 0 to 1 makes the scale fraction equal the elapsed time during the
        // first second.
        var scaler = Add<AutoScale>(s => s.curve = new Curve { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)) }, go);
        // Add returns with the authored scale (2,4,2) already hidden at zero.
        Near(Vector3.zero, go.transform.localScale);

        Engine.Frame(0.5f);
        // At 0.5 seconds the curve gives 0.5, so the scale is half of (2,4,2).
        Near(new Vector3(1, 2, 1), go.transform.localScale);

        Engine.Frame(1f);
        // At 1.5 seconds the curve is past its last key, and the scale stops at the authored size
        // instead of growing beyond it.
        Near(new Vector3(2, 4, 2), scaler.transform.localScale);
    }

    [Fact]
    public void RandomScaleMultipliesTheAuthoredScaleOnceWithinItsRange()
    {
        var go = new GameObject();
        go.transform.localScale = new Vector3(2, 4, 2);
        Add<RandomScale>(null, go);

        Engine.Frame(0.1f);
        // The factor is read after the first frame. The second frame must leave the scale as it
        // was, which the last check confirms.
        float factor = go.transform.localScale.x / 2;
        Engine.Frame(0.1f);

        Assert.InRange(factor, 0.5f, 1.5f);
        Near(new Vector3(2, 4, 2) * factor, go.transform.localScale);
    }

    [Fact]
    public void ScaleByVelocity2DStretchesTheChosenAxisAndSquashesTheOther()
    {
        var upright = new GameObject();
        upright.transform.localScale = new Vector3(2, 2, 1);
        // A quarter turn about z. keepAbsoluteRotationIdentity keeps its default here, and the
        // checks below expect the rotation reset to identity.
        upright.transform.rotation = new Quaternion(0, 0, 0.70710677f, 0.70710677f);
        var falling = upright.AddComponent<Rigidbody2D>();
        falling.velocity = new Vector2(3, -10);
        Add<ScaleByVelocity2D>(s => s.rig = falling, upright);
        var sideways = new GameObject();
        var sliding = sideways.AddComponent<Rigidbody2D>();
        sliding.velocity = new Vector2(4, 0);
        var tilted = new Quaternion(0, 0, 0.70710677f, 0.70710677f);
        sideways.transform.rotation = tilted;
        Add<ScaleByVelocity2D>(s => { s.rig = sliding; s.axis = ScaleByVelocity2D.Axis.X; s.keepAbsoluteRotationIdentity = false; }, sideways);

        Engine.Frame(0.1f);

        // The falling body's y is stretched by 1.5 (2 to 3) and its x divided by the same factor.
        // The sliding body's x is stretched by 1.2 from its base scale of 1, and its y divided by
        // 1.2. Its turned rotation is kept because keepAbsoluteRotationIdentity is false.
        Near(new Vector3(2 / 1.5f, 3, 1), upright.transform.localScale);
        Assert.Equal(Quaternion.identity, upright.transform.rotation);
        Near(new Vector3(1.2f, 1 / 1.2f, 1), sideways.transform.localScale);
        Assert.Equal(tilted, sideways.transform.rotation);
    }

    [Fact]
    public void FullscreenToggleSyncsOnAwakeAndFlipsTheScreenOnEachClick()
    {
        // Screen state is static, so it is set before Add, whose result is checked straight away.
        Screen.fullScreen = false;
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        var label = new GameObject().AddComponent<TMP_Text>();
        var toggle = Add<FullscreenToggle>(t => t.tmpText = label);
        Assert.Equal("○ Fullscreen", label.text);
        // Starting windowed gives an empty circle and a 1280 by 720 window, a 16:9 shape.
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));

        toggle.OnPointerClick(null);
        Assert.Equal("● Fullscreen", label.text);
        // Full screen takes the current resolution of 1920 by 1080.
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));

        toggle.windowedWidth = 800;
        toggle.limitedAspectRadio = new Vector2(4, 3);
        // The next click goes back to windowed. A width of 800 at 4:3 gives a height of 800 × 3 /
        // 4 = 600.
        toggle.OnPointerClick(null);
        Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void IgnoreInnerColliderIgnoresEveryPairOfItsActiveCollidersAndReappliesOnReenable()
    {
        var root = new GameObject();
        // The root's collider and its two active children's colliders are expected in this order.
        // The fourth collider sits on an inactive child and must be left out.
        var colliders = new[] { root.AddComponent<BoxCollider2D>(), Child(root), Child(root) };
        var hidden = Child(root);
        hidden.gameObject.SetActive(false);
        var ignorer = Add<IgnoreInnerCollider>(null, root);

        Engine.Frame(0.1f);
        Assert.Equal(colliders, ignorer.colliders);
        Assert.True(ignorer.isIgnoredCollider(colliders[2]));
        Assert.False(ignorer.isIgnoredCollider(hidden));
        // A null collider gets false rather than an exception.
        Assert.False(ignorer.isIgnoredCollider(null));

        // Deactivating drops the pairs; coming back sets them again.
        root.SetActive(false);
        root.SetActive(true);
        // Every ordered pair of distinct active colliders must be ignored in both directions, and
        // no pair with the hidden collider.
        foreach (var a in colliders)
        {
            Assert.All(colliders.Where(b => b != a), b => Assert.True(Physics2D.GetIgnoreCollision(a, b)));
            Assert.False(Physics2D.GetIgnoreCollision(a, hidden));
        }
    }

    /// <summary>
    /// Puts a new collider on a child of parent, so the root's lookup finds it among its children.
    /// </summary>
    static BoxCollider2D Child(GameObject parent)
    {
        var child = new GameObject();
        child.transform.parent = parent.transform;
        return child.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void LoadSceneButtonLoadsItsSceneIndex()
    {
        // Five scenes means indices 0 to 4. SceneManager.LoadScene logs an error and keeps the
        // active scene for any index outside that range.
        SceneManager.sceneCountInBuildSettings = 5;
        var button = Add<LoadSceneButton>(b => b.sceneIndex = 2);

        // Trim removes the line ending that WriteLine adds.
        Assert.Equal("LoadScene 2", Output(() => button.OnPointerClick(null)).Trim());
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LoadSceneButtonNextAndReloadFollowTheActiveScene()
    {
        SceneManager.sceneCountInBuildSettings = 5;
        // With scene 3 active, Next loads 4. Reload then loads the active scene, which by then is
        // 4.
        SceneLoader.Instance.LoadScene(3);
        var next = Add<LoadSceneButton>(b => b.loadSceneType = LoadSceneButton.LoadSceneType.Next);
        var reload = Add<LoadSceneButton>(b => b.loadSceneType = LoadSceneButton.LoadSceneType.Reload);

        Assert.Equal("LoadScene 4", Output(() => next.OnPointerClick(null)).Trim());
        Assert.Equal("LoadScene 4", Output(() => reload.OnPointerClick(null)).Trim());
        // Past the last scene nothing loads.
        Assert.StartsWith("Error", Output(() => next.OnPointerClick(null)));
        // The rejected request for index 5 leaves scene 4 active.
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void OpenUrlOpensItsUrlWithTheVersionWhenAsked()
    {
        Application.version = "1.2";
        var plain = Add<OpenUrl>(o => o.url = "https://example.org/v");
        var versioned = Add<OpenUrl>(o => { o.url = "https://example.org/v"; o.appendVersionNumber = true; });

        Assert.Equal("OpenURL https://example.org/v", Output(() => plain.OnPointerClick(null)).Trim());
        // The version is appended directly with no separator, so a url ending in v reads v1.2.
        Assert.Equal("OpenURL https://example.org/v1.2", Output(() => versioned.OnPointerClick(null)).Trim());
    }

    [Fact]
    public void RoundedRectGraphicBuildsItsMeshOnRebuild()
    {
        // A 100 by 60 rect with the default centred pivot spans x from -50 to 50 and y from -30 to
        // 30. The min x and max y checks below test those edges.
        var graphic = Add<RoundedRectGraphic>(g => { g.radius = 10; g.color = new Color(1, 0, 0, 1); });
        graphic.rectTransform.rect = new Rect(0, 0, 100, 60);

        var mesh = graphic.Rebuild();

        Assert.Equal(92, mesh.vertices.Count);
        Assert.All(mesh.vertices, v => Assert.Equal(graphic.color, v.color));
        Assert.Equal(-50, mesh.vertices.Min(v => v.position.x));
        Assert.Equal(30, mesh.vertices.Max(v => v.position.y));
    }

    [Theory]
    [InlineData(false, 46, 2)]
    [InlineData(true, 90, 4)]
    public void RoundedRectGraphicTrianglesCoverTheRoundedArea(bool hasTop, int triangles, int roundedCorners)
    {
        // The triangle counts are 46 with two rounded corners and 90 with four.
        var graphic = Add<RoundedRectGraphic>(g => { g.radius = 10; g.hasTop = hasTop; });
        graphic.rectTransform.rect = new Rect(0, 0, 100, 60);

        var mesh = graphic.Rebuild();

        Assert.Equal(triangles * 3, mesh.triangles.Count);
        // Half the absolute cross product of two edges gives each triangle's area whatever its
        // winding, so the sum is the covered area.
        float area = 0;
        for (int i = 0; i < mesh.triangles.Count; i += 3)
        {
            var a = mesh.vertices[mesh.triangles[i]].position;
            var b = mesh.vertices[mesh.triangles[i + 1]].position - a;
            var c = mesh.vertices[mesh.triangles[i + 2]].position - a;
            area += System.Math.Abs(b.x * c.y - b.y * c.x) / 2;
        }
        // Each rounded corner cuts off a square of side radius less a quarter disc.
        Assert.Equal(6000 - roundedCorners * (100 - Mathf.PI * 25), area, 0.5f);
    }

    [Fact]
    public void CameraShake2DShakesOnWholeUnitsThenReturns()
    {
        var cam = new GameObject().AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);

        TweenHelper.CameraShake2D(cam, 2);
        // Samples the camera position after each of five 0.05-second frames while the shake of
        // strength 2 runs.
        var shaken = Enumerable.Range(0, 5).Select(_ => { Engine.Frame(0.05f); return cam.transform.position; }).ToList();
        // Five more frames, 0.5 seconds in all, to let the shake end.
        for (int i = 0; i < 5; i++) Engine.Frame(0.05f);

        Assert.All(shaken, p =>
        {
            // Each sample must have whole-number x and y and keep z at -10.
            Assert.Equal((System.MathF.Round(p.x), System.MathF.Round(p.y), -10f), (p.x, p.y, p.z));
            Assert.InRange(p.x, -2, 2);
            Assert.InRange(p.y, -2, 2);
        });
        // At least one sample must differ from the start, so a camera that never moved would fail.
        Assert.Contains(shaken, p => p.x != 0 || p.y != 0);
        Near(new Vector3(0, 0, -10), cam.transform.position);
    }
}
