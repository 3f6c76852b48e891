// Stand-in for NGUI's tweens: each plays between from and to over its duration on the unscaled
// frame step, as NGUI's tweens ignore Time.timeScale.
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    /// <summary>How far the tween stands between from (0) and to (1).</summary>
    private float factor;
    public Direction direction = Direction.Forward;
    private bool playing;

    public void PlayForward() => Play(Direction.Forward);

    public void PlayReverse() => Play(Direction.Reverse);

    private void Play(Direction dir)
    {
        direction = dir;
        playing = true;
    }

    void Update()
    {
        if (!playing) return;
        factor = Mathf.Clamp(factor + (int)direction * Frames.Step / duration, 0f, 1f);
        Apply(factor);
        if (factor == 0 || factor == 1) playing = false;
    }

    protected abstract void Apply(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 0, to = 1;
    public float value;

    protected override void Apply(float f) => value = from + (to - from) * f;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Apply(float f) => transform.position = Vector3.Lerp(from, to, f);
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);

    protected override void Apply(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}
