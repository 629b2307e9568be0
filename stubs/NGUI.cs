// Stand-in for NGUI: the tweens (TweenAlpha, TweenPosition, TweenScale on one small UITweener base), UILabel,
// UIInput, UICamera and UIBasicSprite. Only the members the game's scripts call; nothing is drawn.
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves its factor from 0 to 1 (forward) or back to 0 (reverse) over `duration` seconds, one step per
/// Update, and raises onFinished when a play ends.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public UnityEvent onFinished = new UnityEvent();
    float factor;
    int direction;

    public void PlayForward() { direction = 1; }
    public void PlayReverse() { direction = -1; }

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(factor);
    }

    void Update()
    {
        if (direction == 0) return;
        factor = duration > 0f ? System.Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f) : (direction + 1) / 2;
        Sample(factor);
        if (factor == (direction + 1) / 2)
        {
            direction = 0;
            onFinished.Invoke();
        }
    }

    protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
    public float from = 0f;
    public float to = 1f;
    public float value;

    protected override void Sample(float f) { value = from + (to - from) * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIInput : MonoBehaviour
{
    public string value;
}

public class UICamera : MonoBehaviour
{
    public static Camera mainCamera;
}

public class UIBasicSprite : MonoBehaviour { }
