using UnityEngine;

/// <summary>
/// The view of a window: the root of its UI prefab, drawn by the UIPanel beside it.
/// </summary>
public class WindowView : MonoBehaviour
{
    public int depth
    {
        get { return GetComponent<UIPanel>().depth; }
        set { GetComponent<UIPanel>().depth = value; }
    }

    public virtual void Show()
    {
        gameObject.active = true;
    }

    public virtual void Hide()
    {
        gameObject.active = false;
    }
}
