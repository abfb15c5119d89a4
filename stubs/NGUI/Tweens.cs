// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenPosition, TweenRotation, TweenAlpha).
using UnityEngine;

/// <summary>While enabled, waits delay, then moves from `from` to `to` over duration and turns
/// itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    float elapsed;

    public void ResetToBeginning()
    {
        elapsed = 0;
        Sample(0);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        // Plays once and linearly; NGUI's UITweener can also loop or ping-pong, and shapes the
        // motion with its animation curve.
        float factor = duration > 0 ? Mathf.Clamp((elapsed - delay) / duration, 0f, 1f) : 1f;
        Sample(factor);
        if (factor >= 1f)
            enabled = false;
    }

    protected abstract void Sample(float factor);

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor) => transform.localScale = Lerp(from, to, factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) => transform.localPosition = Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) => transform.localRotation = Quaternion.Euler(Lerp(from, to, factor));
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void Sample(float factor) => GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
}
