// Stands in for NGUI's UIPanel, UIDrawCall.Clipping, UIScrollView and SpringPanel: a clipped panel moved by a spring.
using UnityEngine;

public static class UIDrawCall
{
    public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 size = new Vector2(1280f, 720f);
    // Centre of the clip area in the panel's space; moving the panel shifts it back so the area stays put.
    public Vector2 clipOffset;

    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    // Bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            float x0 = clipOffset.x - size.x / 2f, x1 = x0 + size.x;
            float y0 = clipOffset.y - size.y / 2f, y1 = y0 + size.y;
            Transform t = transform;
            return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
        }
    }

    internal void Move(Vector3 localPos)
    {
        Vector3 before = transform.localPosition;
        transform.localPosition = localPos;
        clipOffset.x -= localPos.x - before.x;
        clipOffset.y -= localPos.y - before.y;
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
    public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    public void ResetPosition()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        UIPanel p = panel;
        // Moves the panel by its clip offset so the offset becomes zero: at y 200 with offset (0,
        // -200) it goes to y 0. NGUI's ResetPosition instead places the content by its bounds and
        // the content pivot.
        p.Move(transform.localPosition + new Vector3(p.clipOffset.x, p.clipOffset.y, 0f));
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 pos = transform.localPosition;
        pos = pos + (target - pos) * (1f - (float)System.Math.Exp(-strength * Time.deltaTime));
        if ((target - pos).sqrMagnitude < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            p.Move(pos);
        }
        else
        {
            transform.localPosition = pos;
        }
    }
}
