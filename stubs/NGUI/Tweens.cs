// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenColor), written from the game's calls (not NGUI's code).
using System.Collections.Generic;
using UnityEngine;

// Runs while enabled: moves its factor 0..1 over `duration` seconds and applies it, then disables itself
// and runs onFinished. Enabling the component (or Play) plays it from where it is.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction = 1;

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        Sample(factor);
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + (duration > 0f ? Time.deltaTime / duration : 1f) * direction);
        bool done = direction > 0 ? factor >= 1f : factor <= 0f;
        Sample(factor);
        if (done)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

// Fades the widget on its object, else its SpriteRenderer.
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void Sample(float f)
    {
        float a = Mathf.Lerp(from, to, f);
        UIWidget widget = GetComponent<UIWidget>();
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (widget != null) widget.alpha = a;
        else if (sprite != null)
        {
            Color c = sprite.color;
            c.a = a;
            sprite.color = c;
        }
    }
}

// Colours the widget on its object, else its SpriteRenderer.
public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void Sample(float f)
    {
        Color c = Color.Lerp(from, to, f);
        UIWidget widget = GetComponent<UIWidget>();
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (widget != null) widget.color = c;
        else if (sprite != null) sprite.color = c;
    }
}
