// Stands in for NGUI's UICamera and UIEventListener: the host's clicks and drags reach the UI objects.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static Camera currentCamera;
    static readonly List<UICamera> cameras = new List<UICamera>();

    void OnEnable()
    {
        if (!cameras.Contains(this))
        {
            cameras.Add(this);
        }
    }

    // Host side: each returns whether the event was delivered (some UICamera enabled, go active, its collider if any enabled).
    public static bool Click(GameObject go)
    {
        return Deliver(go, "OnClick", null);
    }

    /// <summary>
    /// Sends a whole drag at once: OnDragStart, a single OnDrag with the full delta, then
    /// OnDragEnd. NGUI spreads a drag over frames of input.
    /// </summary>
    public static bool Drag(GameObject go, Vector2 delta)
    {
        if (!Deliver(go, "OnDragStart", null))
        {
            return false;
        }
        currentTouch.pos = new Vector2(currentTouch.pos.x + delta.x, currentTouch.pos.y + delta.y);
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    static bool Deliver(GameObject go, string message, object arg)
    {
        cameras.RemoveAll(c => c == null);
        Collider col = go != null ? go.GetComponent<Collider>() : null;
        UICamera cam = cameras.Find(c => c.enabled && c.gameObject.activeInHierarchy);
        if (go == null || !go.activeInHierarchy || col != null && !col.enabled || cam == null)
        {
            return false;
        }
        currentCamera = cam.GetComponent<Camera>();
        if (currentTouch.current != go || message != "OnDragStart")
        {
            Vector3 p = go.transform.position;
            currentTouch.pos = new Vector2(p.x, p.y);
        }
        currentTouch.current = go;
        go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        return true;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    /// <summary>
    /// Only onClick is offered here; NGUI's listener also has onPress, onDrag, onHover and more.
    /// </summary>
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
