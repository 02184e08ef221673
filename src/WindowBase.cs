using UnityEngine;

/// <summary>
/// A window on the UI root beside UIManager. It loads its view "UI/{class name}" as a child of the root,
/// hides it, registers under the WindowName of its class name and binds the view in Register.
/// </summary>
public class WindowBase : MonoBehaviour
{
    internal WindowName winName;
    internal WindowView view;
    internal bool isShowing;
    // Set while the window is a pop-up shown over this caller.
    internal WindowBase callerWin;
    public bool isShowFeatureView;

    protected virtual void Awake()
    {
        winName = (WindowName)System.Enum.Parse(typeof(WindowName), GetType().Name);
        view = Singleton<UIManager>.Instance.LoadUI("UI/" + GetType().Name).GetComponent<WindowView>();
        view.gameObject.active = false;
        Singleton<UIManager>.Instance.AddWindow(winName, this);
        Register();
    }

    protected virtual void Register()
    {
    }

    public virtual void Show()
    {
        isShowing = true;
        view.Show();
    }

    public virtual void Show(WindowBase caller)
    {
        callerWin = caller;
        Show();
    }

    public virtual void Hide()
    {
        view.Hide();
        isShowing = false;
        if (callerWin)
        {
            WindowBase caller = callerWin;
            callerWin = null;
            Singleton<UIManager>.Instance.PopWinBack(caller);
        }
    }

    public virtual void OnEscape()
    {
        if (callerWin)
        {
            Hide();
        }
    }

    public virtual void ChildWinBack(WindowBase child)
    {
    }
}
