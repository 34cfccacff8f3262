// Stand-in for the NGUI toolkit, written from what src/ calls: not the toolkit's code.
// Tweens move a value from `from` to `to` over `duration` seconds while the component is
// enabled, one step per Update, then switch themselves off and run onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The timing shared by the tween components: a factor going 0→1 (forward) or 1→0.</summary>
internal sealed class TweenTimer
{
    public float duration = 1f;
    public float factor;
    public bool forward = true;
    public readonly List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>Advances by dt; true when the end is reached on this step.</summary>
    public bool Step(float dt)
    {
        float delta = duration > 0f ? dt / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? delta : -delta));
        return forward ? factor >= 1f : factor <= 0f;
    }

    public void Reset() { factor = forward ? 0f : 1f; }

    public void Add(EventDelegate del) { if (del != null && !onFinished.Contains(del)) onFinished.Add(del); }
    public void Remove(EventDelegate del) { onFinished.Remove(del); }
}

/// <summary>Moves its object's local position.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;

    readonly TweenTimer mTimer = new TweenTimer();

    public float duration { get { return mTimer.duration; } set { mTimer.duration = value; } }
    public List<EventDelegate> onFinished { get { return mTimer.onFinished; } }

    public void Play(bool forward) { mTimer.forward = forward; enabled = true; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void ResetToBeginning() { mTimer.Reset(); Sample(mTimer.factor); }
    public void AddOnFinished(EventDelegate del) { mTimer.Add(del); }
    public void RemoveOnFinished(EventDelegate del) { mTimer.Remove(del); }

    void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

    void Update()
    {
        bool done = mTimer.Step(Time.deltaTime);
        Sample(mTimer.factor);
        if (!done) return;
        enabled = false;
        EventDelegate.Execute(mTimer.onFinished);
    }
}

/// <summary>Scales its object.</summary>
public class TweenScale : MonoBehaviour
{
    [SerializeField] Vector3 from = Vector3.one;
    [SerializeField] Vector3 to = Vector3.one;

    readonly TweenTimer mTimer = new TweenTimer();

    public float duration { get { return mTimer.duration; } set { mTimer.duration = value; } }

    public void PlayForward() { mTimer.forward = true; enabled = true; }
    public void PlayReverse() { mTimer.forward = false; enabled = true; }
    public void AddOnFinished(EventDelegate del) { mTimer.Add(del); }

    /// <summary>Sets the scale at this point of the tween (0 = from, 1 = to).</summary>
    public void Sample(float factor, bool isFinished)
    {
        mTimer.factor = Mathf.Clamp01(factor);
        transform.localScale = Vector3.Lerp(from, to, mTimer.factor);
    }

    void Update()
    {
        bool done = mTimer.Step(Time.deltaTime);
        Sample(mTimer.factor, done);
        if (!done) return;
        enabled = false;
        EventDelegate.Execute(mTimer.onFinished);
    }
}

/// <summary>Fades the widget (or panel) on its object.</summary>
public class TweenAlpha : MonoBehaviour
{
    [SerializeField] float from = 1f;
    [SerializeField] float to = 1f;

    readonly TweenTimer mTimer = new TweenTimer();

    public void PlayForward() { mTimer.forward = true; enabled = true; }
    public void ResetToBeginning() { mTimer.Reset(); Sample(mTimer.factor); }

    void Sample(float f)
    {
        float a = Mathf.Lerp(from, to, f);
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) { w.alpha = a; return; }
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.alpha = a;
    }

    void Update()
    {
        bool done = mTimer.Step(Time.deltaTime);
        Sample(mTimer.factor);
        if (!done) return;
        enabled = false;
        EventDelegate.Execute(mTimer.onFinished);
    }
}
