// Stands in for NGUI's tweens (UITweener, TweenScale), ActiveAnimation and AnimationOrTween.Direction.
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;
    public AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;
    // Sent to eventReceiver (or this object) when a forward play finishes.
    public GameObject eventReceiver;
    public string callWhenFinished;

    public void PlayForward()
    {
        direction = AnimationOrTween.Direction.Forward;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = AnimationOrTween.Direction.Reverse;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = 0f;
        OnUpdate(0f);
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        tweenFactor = Mathf.Clamp(tweenFactor + (int)direction * step, 0f, 1f);
        OnUpdate(tweenFactor);
        if (tweenFactor == (direction == AnimationOrTween.Direction.Reverse ? 0f : 1f))
        {
            enabled = false;
            // Only a forward finish sends callWhenFinished here; NGUI's tweens notify on finishing
            // in either direction.
            if (direction == AnimationOrTween.Direction.Forward && !string.IsNullOrEmpty(callWhenFinished))
            {
                (eventReceiver != null ? eventReceiver : gameObject).SendMessage(callWhenFinished);
            }
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        // Always linear here; NGUI shapes the factor by the tween's method and curve.
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

// Plays an Animation forward or in reverse; the stand-in keeps the direction it was last played in.
public class ActiveAnimation : MonoBehaviour
{
    public AnimationOrTween.Direction direction;

    public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
    {
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null)
        {
            aa = anim.gameObject.AddComponent<ActiveAnimation>();
        }
        // Only records the direction; NGUI's ActiveAnimation also plays the clip.
        aa.direction = playDirection;
        return aa;
    }
}
