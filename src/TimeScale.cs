/*
 * TimeScaleManager keeps time-scale requests in a list sorted by descending priority. Every Update
 * it applies the first enabled request, or the scale captured in Awake when none is active, either
 * at once or eased over unscaled time. Requests are TimeScaleProperty objects that remove
 * themselves through their Stop callback, and timed requests are stopped by a coroutine after a
 * realtime wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single request; it stays listed until Stop hands it to onStop, which removes it from the
/// manager for requests made by SetTimeScale.
/// </summary>
[System.Serializable, DefaultExecutionOrder(-100)]
public class TimeScaleProperty
{
    public float timeScale = 1f;
    public bool lerp = false;
    public float lerpDuration = 0.3f;

    /// <summary>
    /// Higher wins; a new request with equal priority is placed ahead of older ones, so the latest
    /// one wins ties.
    /// </summary>
    public int priority = 1;

    public bool enabled = true;

    System.Action<TimeScaleProperty> onStop;

    public TimeScaleProperty(System.Action<TimeScaleProperty> onStop)
    {
        enabled = true;
        this.onStop = onStop;
    }

    public void Stop()
    {
        onStop?.Invoke(this);
    }
}

public class TimeScaleManager : MonoSingleton<TimeScaleManager>
{
    public const int PRIORITY_PAUSE = 500;
    public const int PRIORITY_HIT_PAUSE = 100;

    float normalFixedDeltaTime = 0.02f;
    float normalTimeScale = 1f;
    float normalMaximumDeltaTime = 1f;

    float targetTimeScale = 1f;
    /// <summary>
    /// Between requests these keep the last request's settings, so the return to normal scale eases
    /// or snaps like the last one did. Before any request lerpDuration is 0, which makes the Lerp
    /// factor infinite, and Mathf.Lerp clamps it to 1.
    /// </summary>
    bool lerpTimeScale = true;
    float lerpDuration;

    protected List<TimeScaleProperty> timeScaleProperties = new List<TimeScaleProperty>();

    TimeScaleProperty currentProperty;

    float CurrentTimeScale  { get => Time.timeScale; }
    float TargetTimeScale { get => targetTimeScale; }

    private void Awake()
    {
        normalFixedDeltaTime = Time.fixedDeltaTime;
        normalTimeScale = Time.timeScale;
        normalMaximumDeltaTime = Time.maximumDeltaTime;
    }

    private void Start()
    {
        targetTimeScale = normalTimeScale;
    }
  
    private void Update()
    {
        // find the top priority property
        currentProperty = null;
        for (int i = 0; i < timeScaleProperties.Count; i++)
        {
            if (timeScaleProperties[i].enabled)
            {
                currentProperty = timeScaleProperties[i];
                break;
            }
        }

        if (currentProperty != null)
        {
            targetTimeScale = currentProperty.timeScale;
            lerpTimeScale = currentProperty.lerp;
            lerpDuration = currentProperty.lerpDuration;
        }
        else
        {
            targetTimeScale = normalTimeScale;
        }

        
        if (lerpTimeScale)
        {
            // Each frame covers unscaledDeltaTime/lerpDuration of the remaining gap, about 5.6%
            // per frame at 60 fps and 0.3 s, so the approach slows near the target; unscaled time
            // keeps it moving while the scale is 0.
            SetTimeScaleInternal(Mathf.Lerp(Time.timeScale, targetTimeScale, Time.unscaledDeltaTime / lerpDuration));
        }
        else
        {
            SetTimeScaleInternal(targetTimeScale);
        }
    }

    /// <summary>
    /// 设置时间缩放。
    /// </summary>
    /// <param name="timeScale">要设置的时间缩放值。</param>
    /// <param name="priority">优先级，数值越高，优先被生效。</param>
    /// <param name="needLerp">是否需要过渡，如果此值是false，表示不需要过渡。</param>
    /// <param name="lerpDuration">过渡的时间。如果needLerp是false，此参数无效。</param>
    public TimeScaleProperty SetTimeScale(float timeScale, bool needLerp = true, float lerpDuration = 0.3f, int priority = 1)
    {
        TimeScaleProperty newProperty =  new TimeScaleProperty(RemoveTimeScaleProperty){
            timeScale = timeScale,
            lerp = needLerp,
            lerpDuration = lerpDuration,
            priority = priority
        };

        InsertSortedTimeScaleProperty(newProperty);

        return newProperty;
    }

    /* return a coroutine class that can be stopped manually. this should be used when 
    * there is an end to the time scaling set up in a coroutine
    */
    public IEnumerator TimeScaleCoroutine(float timeScale, float duration, 
        bool needLerp = true, float lerpDuration = 0.3f, int priority = 1)
    {
        // The realtime wait is not affected by the scale, so a 0 scale still ends after duration
        // seconds.
        TimeScaleProperty property = SetTimeScale(timeScale, needLerp, lerpDuration, priority);
        yield return new WaitForSecondsRealtime(duration);
        property.Stop();
    }

    /// <summary>
    /// 开始时间缩放。
    /// </summary>
    /// <param name="timeScale">要设置的时间缩放值。</param>
    /// <param name="priority">优先级，数值越高，优先被生效。</param>
    /// <param name="duration">持续时间（真实时间）。</param>
    /// <param name="needLerp">是否需要过渡，如果此值是false，表示不需要过渡。</param>
    /// <param name="lerpDuration">过渡的时间。如果needLerp是false，此参数无效。</param>
    public Coroutine StartTimeScale(float timeScale, float duration, 
        bool needLerp = true, float lerpDuration = 0.3f, int priority = 1)
    {
        return StartCoroutine(TimeScaleCoroutine(timeScale, duration, needLerp, lerpDuration, priority));
    }

    /// <summary>
    /// 停止所有的时间缩放。
    /// </summary>
    public void StopAllTimeScale()
    {
        if (timeScaleProperties != null)
        {
            timeScaleProperties.Clear();
        }
    }

    /// <summary>
    /// 停止所有时间缩放。
    /// </summary>
    /// <param name="needFadeout">是否需要过渡到原始的时间缩放，如果此值是false，表示不需要过渡。</param>
    public void StopAllTimeScale(bool needFadeout = false)
    {
        lerpTimeScale = needFadeout;
        // Called without an argument this resolves to the parameterless overload, so it does not
        // recurse; the flag then decides whether Update eases back to normal.
        StopAllTimeScale();
    }

    private void InsertSortedTimeScaleProperty(TimeScaleProperty newProperty)
    {
        int priority = newProperty.priority;
        if (timeScaleProperties.Count == 0)
        {
            timeScaleProperties.Add(newProperty);
        }
        // insert 
        else
        {
            // Inserts before the first entry whose priority is not above the new one; for
            // priorities 500, 100, 1, a new 100 goes to index 1.
            for (int i = 0; i < timeScaleProperties.Count; i++)
            {
                if (priority >= timeScaleProperties[i].priority)
                {
                    timeScaleProperties.Insert(i, newProperty);
                    return;
                }
            }
            timeScaleProperties.Add(newProperty);
        }
    }

    private void RemoveTimeScaleProperty(TimeScaleProperty property)
    {
        // Matches by reference; stopping a request that was already removed or cleared does
        // nothing.
        timeScaleProperties.Remove(property);
    }

    /// <summary>
    /// 设置时间缩放内部函数。
    /// </summary>
    /// <param name="newValue">新的时间缩放值。</param>
    protected virtual void SetTimeScaleInternal(float newValue)
    {
        Time.timeScale = newValue;
        // Scaling the fixed step keeps physics steps per real second constant: 0.02 at scale 0.5
        // gives 0.01, still 50 steps per real second.
        Time.fixedDeltaTime = normalFixedDeltaTime * newValue;
        Time.maximumDeltaTime = normalMaximumDeltaTime * newValue;
    }




// ***********************************************************************
// user API
// ***********************************************************************
    public void StartHitPause(float duration = 0.3f){
        StartTimeScale(0, duration, true, 0.3f, PRIORITY_HIT_PAUSE);
    }

    public TimeScaleProperty Pause(){
        // Snaps to 0 at priority 500, above hit pauses; the caller resumes by calling Stop on the
        // returned request.
        return SetTimeScale(0, false, 0.3f, PRIORITY_PAUSE);
    }

   


    private void OnDestroy()
    {
        StopAllTimeScale();
    }
}
