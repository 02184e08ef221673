/*
 * Shop window that opens on the coin or gem tab: SetCoinTab or SetGemTab sets a static flag, and
 * each Show activates one tab object from it. The close button hides the window.
 */
using UnityEngine;

public class ShopWin : WindowBase
{
    private static bool isCoinTab = true;
    private ShopView shopView;

    public static void SetCoinTab()
    {
        isCoinTab = true;
    }

    public static void SetGemTab()
    {
        isCoinTab = false;
    }

    protected override void Register()
    {
        shopView = (ShopView)view;
        UIEventListener.Get(shopView.closeBt).onClick += OnClose;
    }

    public override void Show()
    {
        base.Show();
        // The flag is read only here, so a setter called while the window is open takes effect on
        // the next Show.
        shopView.coinTab.active = isCoinTab;
        shopView.gemTab.active = !isCoinTab;
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}

public class ShopView : WindowView
{
    public GameObject closeBt;
    public GameObject coinTab;
    public GameObject gemTab;
}
