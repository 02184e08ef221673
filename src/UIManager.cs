/*
 * Keeps a registry of UI windows keyed by WindowName and tracks the window on top in currentWin.
 * Windows register with AddWindow and are then opened by name. ShowWin replaces the current window
 * directly, while ChangeToNextWin waits for the current one to finish hiding before showing the
 * next. ShowPopWin stacks a popup over the current window at a higher depth, and PopWinBack
 * returns to the caller. The Escape key is passed to whichever window is current.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Found once in Awake from the scene; it stays null if there is no UIInfo.
    /// </summary>
    internal UIInfo info;
    internal WindowBase currentWin;
    Dictionary<WindowName, WindowBase> windowMap = new Dictionary<WindowName, WindowBase>();

    void Awake()
    {
        info = FindObjectOfType(typeof (UIInfo)) as UIInfo;
    }

    //================================通用方法========================

    /// <summary>
    /// 注册一个界面到管理器
    /// </summary>
    public void AddWindow(WindowName winName, WindowBase winBase)
    {
        if (winBase == null)
        {
            Debug.LogError("[UIManager::AddWindow()] winBase is null! " + winName);
            return;
        }
        // A name can be registered only once. A second registration is logged and ignored, so
        // DeleteWin must run before the name is added again.
        if (windowMap.ContainsKey(winName))
        {
            Debug.LogError("[UIManager::AddWindow()] ContainsKey! " + winName);
            return;
        }
        windowMap.Add(winName, winBase);
    }

    /// <summary>
    /// 通过名字类型获取界面
    /// </summary>
    public WindowBase GetWindowByName(WindowName winName)
    {
        WindowBase windowBase;
        windowMap.TryGetValue(winName, out windowBase);
        // A missing name logs and returns null, so callers that use the result directly need the
        // name to be registered.
        if (windowBase == null)
        {
            Debug.LogError("[UIManager::GetWindowByName()] " + winName);
            return null;
        }
        return windowBase;
    }

    /// <summary>
    /// 从管理器删除界面控制数据
    /// </summary>
    public void DeleteWin(WindowName winName)
    {
        if (windowMap.ContainsKey(winName))
        {
            windowMap.Remove(winName);
            return;
        }
        Debug.LogError("[UIManager::DeleteWin()]  " + winName);
    }

    // 返回键
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // During the tutorial, Escape is swallowed entirely.
            if (TutorialManager.isInTut)
            {
                return;
            }
            if (currentWin)
            {
                currentWin.OnEscape();
            }
        }
    }

    //打开指定界面
    public WindowBase ShowWin(WindowName winName)
    {
		Debug.LogError("ShowWin(): " + winName);
        WindowBase windowBase = GetWindowByName(winName);

        ShowWin(windowBase);
        return windowBase;
    }

    public void ShowWin(WindowBase win)
    {
        // Showing a window that is already visible leaves currentWin unchanged.
        if (win.isShowing)
        {
            return;
        }

        currentWin = win;
        win.Show();
    }

    public void ShowPopWin(WindowBase win, bool isSingle = true)
    {
        if (win.isShowing)
        {
            return;
        }
        // With isSingle set, no popup opens while the current window has a callerWin, so popups
        // don't pile onto other popups.
        if (isSingle && currentWin.callerWin)
        {
            return;
        }
        if (currentWin.isShowFeatureView)
        {
            Platform.HideFeatureView();
        }
        // Example: a caller at depth 20 puts the popup at 30, drawing it on top. currentWin must
        // not be null here.
        int depth = currentWin.view.depth;
        win.Show(currentWin);
        currentWin = win;
        currentWin.view.depth = depth + 10;
    }

    public void ShowPopWin(WindowName win, bool isSingle = true)
    {
        // Asking for the popup that is already current does nothing.
        if (currentWin.winName == win)
        {
            return;
        }
        ShowPopWin(GetWindowByName(win), isSingle);
    }

    public void PopWinBack(WindowBase win)
    {
        // The window that was on top is passed to ChildWinBack on the window that becomes current.
        WindowBase lastWin = currentWin;
        currentWin = win;
        win.ChildWinBack(lastWin);
    }

    public void ChangeToNextWin(WindowBase nextWin)
    {
        StartCoroutine(ChangeWin(nextWin));
    }

    public void ChangeToNextWin(WindowName nextWin)
    {
        ChangeToNextWin(GetWindowByName(nextWin));
    }

    IEnumerator ChangeWin(WindowBase nextWin)
    {
        // Hiding can take several frames, so the next window is shown only once isShowing turns
        // false.
        currentWin.Hide();
        while (currentWin.isShowing)
        {
            yield return null;
        }
        currentWin = nextWin;
        nextWin.Show();
    }

    public GameObject LoadUI(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        // Instantiates the prefab as a child of this manager's object; path is relative to a
        // Resources folder.
        return NGUITools.AddChild(gameObject, prefab);
    }

    public bool IsInMenu()
    {
        if (currentWin != null)
        {
            foreach (KeyValuePair<WindowName, WindowBase> root in windowMap)
            {
                // True only when the current window is the one registered under MainWin.
                if (root.Value == currentWin && root.Key == WindowName.MainWin)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsInGarage()
    {
        if (currentWin != null)
        {
            foreach (KeyValuePair<WindowName, WindowBase> root in windowMap)
            {
                if (root.Value == currentWin && root.Key == WindowName.GarageWin)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
