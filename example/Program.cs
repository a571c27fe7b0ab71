// The host's part, done through the Unity stand-in in stubs/: one small scene with each of the
// project's components, about a second of frames, three clicks, and one line per component.
using System;
using Cyletix;
using Cyletix.Abilities;
using RedBlueGames.LiteFSM;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// As a scene does, a component's fields are filled before it wakes.
T Add<T>(GameObject go, Action<T> fill = null) where T : Component
{
    // While the object is inactive, AddComponent holds back Awake and OnEnable, so fill sets the
    // fields first and SetActive(true) then wakes every component on the object with those values.
    go.SetActive(false);
    var component = go.AddComponent<T>();
    fill?.Invoke(component);
    go.SetActive(true);
    return component;
}

// Camera.main finds a camera by this tag, so the tag is set before the component is added; z at
// -10 places the camera ten units back from objects at 0.
var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
cam.transform.position = new Vector3(0, 0, -10);
var mover = Add<AutoMove>(new GameObject("Mover"), m => m.speedRange = new Vector2(1, 2));
var grower = new GameObject("Grower");
grower.transform.localScale = new Vector3(2, 2, 2);
// The curve climbs linearly from 0 at time 0 to 1 at half a second, then holds at 1.
Add<AutoScale>(grower, s => s.curve = new Curve { curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1)) });
var rock = Add<RandomScale>(new GameObject("Rock"));
var ball = new GameObject("Ball");
var ballBody = ball.AddComponent<Rigidbody2D>();
ballBody.velocity = new Vector2(0, -10);
Add<ScaleByVelocity2D>(ball, s => s.rig = ballBody);
var hero = new GameObject("Hero");
// Hero is active, so PlayerAbility wakes at once and is already on the object when
// PlayerAbilityHolder wakes with playerId 1.
var jump = hero.AddComponent<PlayerAbility>();
Add<PlayerAbilityHolder>(hero, h => h.playerId = 1);
var label = new GameObject("Label").AddComponent<TMP_Text>();
var toggle = Add<FullscreenToggle>(new GameObject("Fullscreen"), t => t.tmpText = label);
var body = new GameObject("Body");
var torso = body.AddComponent<BoxCollider2D>();
var arm = new GameObject("Arm");
// Parenting lists Arm among Body's children, so GetComponentsInChildren on Body reaches both
// colliders.
arm.transform.parent = body.transform;
var armCollider = arm.AddComponent<BoxCollider2D>();
var ignorer = Add<IgnoreInnerCollider>(body);
SceneManager.sceneCountInBuildSettings = 3;
var next = Add<LoadSceneButton>(new GameObject("Next"), b => b.loadSceneType = LoadSceneButton.LoadSceneType.Next);
Application.version = "1.0";
var link = Add<OpenUrl>(new GameObject("Link"), o => { o.url = "https://example.org/notes?v="; o.appendVersionNumber = true; });
var panel = Add<RoundedRectGraphic>(new GameObject("Panel"), g => { g.radius = 8; g.hasTop = true; });
panel.rectTransform.rect = new Rect(0, 0, 200, 80);
// No TimeScaleManager is in the scene, so Instance creates one on a new GameObject; the pause
// begins before any frame runs.
TimeScaleManager.Instance.StartHitPause(0.2f);

// Each frame runs Start, FixedUpdate, Update, coroutines and LateUpdate, in that order.
for (int i = 0; i < 60; i++) Engine.Frame(1 / 60f);
toggle.OnPointerClick(null);
next.OnPointerClick(null);
link.OnPointerClick(null);
var mesh = panel.Rebuild();
// At the screen centre, ScreenToWorldPoint returns the camera's own x and y, (0, 0).
Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
var underMouse = MouseHelper.FindCollider2DUnderMouse(cam);
TweenHelper.CameraShake2D(cam, 3);
Engine.Frame(1 / 60f);
// Sampled one frame after the shake is requested, to compare with the camera's position half a
// second later.
var shaken = cam.transform.position;
for (int i = 0; i < 30; i++) Engine.Frame(1 / 60f);

Console.WriteLine($"AutoMove: at {mover.transform.position}");
Console.WriteLine($"AutoScale: scale {grower.transform.localScale}");
Console.WriteLine($"RandomScale: scale {rock.transform.localScale}");
Console.WriteLine($"ScaleByVelocity2D: scale {ball.transform.localScale}");
Console.WriteLine($"PlayerAbilityHolder: ability held by {jump.player.gameObject.name} for player {jump.input.id}");
Console.WriteLine($"FullscreenToggle: \"{label.text}\" at {Screen.width}x{Screen.height}");
Console.WriteLine($"IgnoreInnerCollider: {ignorer.colliders.Length} colliders, torso and arm ignored: {Physics2D.GetIgnoreCollision(torso, armCollider)}");
Console.WriteLine($"LoadSceneButton: active scene {SceneManager.GetActiveScene().buildIndex}");
Console.WriteLine($"OpenUrl: opened with version {Application.version}");
Console.WriteLine($"RoundedRectGraphic: {mesh.vertices.Count} vertices, {mesh.triangles.Count / 3} triangles");
Console.WriteLine($"TimeScaleManager: timeScale {Time.timeScale:F2} after a hit pause");
Console.WriteLine($"MouseHelper: {underMouse.Length} colliders under the mouse");
Console.WriteLine($"TweenHelper: camera shaken to {shaken}, back at {cam.transform.position}");
// The constructor calls Off's Enter with Off as the previous ID; Off has no enter action, so
// nothing prints.
var lamp = new StateMachine<LampState>(new Lamp(), LampState.Off);
// Prints Off's exit line, then On's enter line naming Off as the previous state.
lamp.ChangeState(LampState.On);
lamp.Update();

enum LampState { Off, On }

class Lamp : IStateReflector<LampState>
{
    /// <summary>
    /// IDs must differ, because StateMachine adds each one to a dictionary, which throws on a
    /// repeated key.
    /// </summary>
    public State<LampState>[] GetStates() => new[]
    {
        new State<LampState>(LampState.Off, exit: n => Console.WriteLine($"StateMachine: Off exits to {n}")),
        new State<LampState>(LampState.On, p => Console.WriteLine($"StateMachine: On enters from {p}"), update: () => Console.WriteLine("StateMachine: On updates")),
    };
}
