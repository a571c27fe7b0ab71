/*
 * Tests of TimeScaleManager through its shared Instance: each test makes requests, advances the
 * engine with Engine.Frame(0.1f) and then reads Time.timeScale and the step sizes. Requests return
 * handles whose Stop or enabled flag ends them.
 */
using UnityEngine;
using Xunit;

public class TimeScaleTests : SceneTest
{
    [Fact]
    public void InstanceIsTheSceneOneElseAMadeOne()
    {
        var placed = Add<TimeScaleManager>();
        Assert.Same(placed, TimeScaleManager.Instance);

        // Once the placed manager is destroyed, Instance builds a new one, and later reads return
        // that same one.
        Object.Destroy(placed.gameObject);
        var made = TimeScaleManager.Instance;
        Assert.NotSame(placed, made);
        Assert.Same(made, TimeScaleManager.Instance);
    }

    [Fact]
    public void ARequestDrivesTimeScaleAndTheStepSizesUntilStopped()
    {
        var request = TimeScaleManager.Instance.SetTimeScale(0.5f, false);
        Engine.Frame(0.1f);
        // The step sizes follow the scale: 0.02 × 0.5 = 0.01 and 1/3 × 0.5 = 1/6, and both return
        // to 0.02 and 1/3 once the request stops.
        Assert.Equal((0.5f, 0.01f, 1 / 6f), (Time.timeScale, Time.fixedDeltaTime, Time.maximumDeltaTime));

        request.Stop();
        Engine.Frame(0.1f);
        Assert.Equal((1f, 0.02f, 1 / 3f), (Time.timeScale, Time.fixedDeltaTime, Time.maximumDeltaTime));
    }

    [Fact]
    public void TheHighestPriorityWinsTheLatestOfEqualOnesAndStopFallsBack()
    {
        var manager = TimeScaleManager.Instance;
        var low = manager.SetTimeScale(0.5f, false, priority: 1);
        var high = manager.SetTimeScale(0.2f, false, priority: 5);
        var latest = manager.SetTimeScale(0.8f, false, priority: 5);
        manager.SetTimeScale(0.1f, false, priority: 0);

        float Scale()
        {
            Engine.Frame(0.1f);
            return Time.timeScale;
        }
        // The two priority-5 requests tie, so the later 0.8 wins; setting enabled to false ends a
        // request like Stop does, and even the priority-0 request outlasts higher ones once they
        // end.
        Assert.Equal(0.8f, Scale());
        latest.Stop();
        Assert.Equal(0.2f, Scale());
        high.enabled = false;
        Assert.Equal(0.5f, Scale());
        low.Stop();
        Assert.Equal(0.1f, Scale());
        manager.StopAllTimeScale(false);
        Assert.Equal(1f, Scale());
    }

    [Fact]
    public void AnEasedRequestClosesTheGapByRealTimeOverItsDuration()
    {
        TimeScaleManager.Instance.SetTimeScale(0, true, 0.5f);

        Engine.Frame(0.1f);
        // With a 0.5 s ease, each 0.1 s frame closes a fifth of the remaining gap to 0: 1 goes to
        // 0.8, then 0.8 − 0.16 = 0.64.
        Assert.Equal(0.8f, Time.timeScale, 1e-5f);
        Engine.Frame(0.1f);
        Assert.Equal(0.64f, Time.timeScale, 1e-5f);
    }

    [Fact]
    public void ATimedRequestEndsAfterItsRealSeconds()
    {
        TimeScaleManager.Instance.StartTimeScale(0.5f, 1f, false);

        // Eight frames are 0.8 s, still inside the 1 s request; twelve frames are 1.2 s, past it.
        for (int i = 0; i < 8; i++) Engine.Frame(0.1f);
        Assert.Equal(0.5f, Time.timeScale);
        for (int i = 0; i < 4; i++) Engine.Frame(0.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HitPauseEasesToAStopAndBackWhilePauseStopsAtOnceOverIt()
    {
        var manager = TimeScaleManager.Instance;
        manager.StartHitPause(0.5f);
        Engine.Frame(0.1f);
        Assert.Equal(2 / 3f, Time.timeScale, 1e-5f);

        var pause = manager.Pause();
        Engine.Frame(0.1f);
        Assert.Equal((0f, 0f), (Time.timeScale, Time.fixedDeltaTime));

        pause.Stop();
        // The loop allows up to ten frames for the scale to leave 0, after which the hit pause is
        // expected to be part way back.
        for (int i = 0; i < 10 && Time.timeScale == 0; i++) Engine.Frame(0.1f);
        Assert.InRange(Time.timeScale, 0.1f, 0.5f);
        for (int i = 0; i < 20; i++) Engine.Frame(0.1f);
        Assert.Equal(1f, Time.timeScale, 1e-2f);
    }
}
