/*
 * Sale pop-up: the buy button passes the view's good id to Platform.buyGood, and the close button
 * hides the window.
 */
using UnityEngine;

public class SaleWin : WindowBase
{
    private SaleView saleView;

    protected override void Register()
    {
        saleView = (SaleView)view;
        UIEventListener.Get(saleView.buyBt).onClick += OnBuy;
        UIEventListener.Get(saleView.closeBt).onClick += OnClose;
    }

    void OnBuy(GameObject go)
    {
        Platform.buyGood(saleView.goodID);
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}

public class SaleView : WindowView
{
    public int goodID;
    public GameObject buyBt;
    public GameObject closeBt;
}
