/*
 * Boost picker. Each item shows one row of the instrument table. Clicking an item pays its cost in
 * coins or gems and stores its index as the boost. If the player cannot afford it, the shop opens
 * on the matching tab instead.
 */
using UnityEngine;

public class SelectItemView : WindowView
{
    public GameObject closeBt;
    // One per boost (instrument row), each with a UILabel child.
    public GameObject[] items;
}

public class SelectItem : WindowBase
{
    internal SelectItemView gameView;

    protected override void Register()
    {
        gameView = (SelectItemView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        for (int i = 0; i < gameView.items.Length; i++)
        {
            UIEventListener.Get(gameView.items[i]).onClick += OnItemClick;
        }
    }

    public override void Show()
    {
        base.Show();
        // Item i shows instrumentData[i], so the items must not outnumber the table rows.
        for (int i = 0; i < gameView.items.Length; i++)
        {
            InstrumentData data = CSVData.instance.instrumentData[i];
            gameView.items[i].GetComponentInChildren<UILabel>().text = data.name + "\n" + data.cost + (data.unit == 0 ? " screws" : " gems");
        }
    }

    void OnItemClick(GameObject go)
    {
        // The clicked object's array index is both the table row and the saved boostID.
        int idx = System.Array.IndexOf(gameView.items, go);
        InstrumentData data = CSVData.instance.instrumentData[idx];
        GameDataManager manager = Singleton<GameDataManager>.Instance;
        // unit 0 is paid in coins and any other unit in gems. Example: cost 300 with 250 coins
        // opens the shop.
        if ((data.unit == 0 ? manager.CoinNum : manager.GemNum) < data.cost)
        {
            if (data.unit == 0)
            {
                ShopWin.SetCoinTab();
            }
            else
            {
                ShopWin.SetGemTab();
            }
            // The tab is set before the shop shows, and nothing is spent or chosen.
            Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, false);
            return;
        }
        if (data.unit == 0)
        {
            // Goes through the property so the coin or gem change event fires.
            manager.CoinNum -= data.cost;
        }
        else
        {
            manager.GemNum -= data.cost;
        }
        manager.playerData.boostID = idx;
        Hide();
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}
