/*
 * The garage window's view. It holds the buttons, cost, BP and stat bars, sends the left and right
 * arrows to its GarageWin, and formats the values the window passes in.
 */
using UnityEngine;

public class GarageView : WindowView
{
    /// <summary>
    /// Both arrow handlers call through this, so it must be assigned before either arrow is
    /// clicked.
    /// </summary>
    internal GarageWin Window;
    public GameObject matchBt;
    public GameObject buyBt;
    public GameObject equipBt;
    public GameObject ownBt;
    public GameObject leftBt;
    public GameObject rightBt;
    public GameObject[] smallBt;
    public GameObject[] bigBt;
    public GameObject[] content;
    public ItemsCollect[] itemsCollects;
    public UISprite costSprite;
    public UILabel costLabel;
    public UILabel bpLabel;
    public UILabel bpDeltaLabel;
    public UISprite[] bars;
    public UISprite[] deltaBars;
    public GameObject infoObj;
    public UILabel infoLabel;

    void Awake()
    {
        UIEventListener.Get(leftBt).onClick += OnLeft;
        UIEventListener.Get(rightBt).onClick += OnRight;
    }

    void OnLeft(GameObject go)
    {
        // true for left, false for right.
        Window.ChangeItem(true);
    }

    void OnRight(GameObject go)
    {
        Window.ChangeItem(false);
    }

    public void ShowBuy(int unit, int cost)
    {
        // unit 0 is paid in coins and any other unit in gems, each with its own sprite.
        costSprite.spriteName = unit == 0 ? "luoshi" : "zhuanshi";
        costLabel.text = cost.ToString();
    }

    public void SetBPValue(int oldBP, int newBP)
    {
        // Example: 120 to 150 shows 150 and +30; 150 to 120 shows -30, which ToString already
        // signs; no change clears the delta label.
        int delta = newBP - oldBP;
        bpLabel.text = newBP.ToString();
        if (delta > 0)
        {
            bpDeltaLabel.text = "+" + delta;
        }
        else if (delta < 0)
        {
            bpDeltaLabel.text = delta.ToString();
        }
        else
        {
            bpDeltaLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// The bar shows the equipped value; the delta bar behind it shows a gain in blue or a loss in red.
    /// </summary>
    public void SetSlider(int idx, float cur, float delta)
    {
        // Example: cur 0.6 with delta -0.2 gives a bar of 0.4 and a red delta bar of 0.6, so the
        // visible strip is the loss; delta +0.2 gives 0.6 and 0.8. Both values clamp to 0..1.
        bars[idx].fillAmount = Mathf.Clamp(Mathf.Min(cur, cur + delta), 0f, 1f);
        deltaBars[idx].fillAmount = Mathf.Clamp(Mathf.Max(cur, cur + delta), 0f, 1f);
        deltaBars[idx].spriteName = delta < 0f ? "xiutiao_hong" : "xiutiao_lan";
    }

    public void ShowItemInfo(string info)
    {
        // Shows the info panel before setting its text.
        ShowItemInfo(true);
        infoLabel.text = info;
    }

    public void ShowItemInfo(bool isShow)
    {
        infoObj.active = isShow;
    }
}
