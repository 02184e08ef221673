/*
 * Shop entry that shows its quantity and, when its button is clicked, passes goodID to
 * Platform.buyGood.
 */
using UnityEngine;

public class GoodItem : MonoBehaviour
{
    public int goodID;
    public UILabel goodNumLabel;
    public GameObject bt;
    public int goodNum = 10;

    public void Awake()
    {
        // The label is optional; without one, only the click handler is wired.
        if (goodNumLabel != null) {
            goodNumLabel.text = "+" + goodNum.ToString();
        }
        UIEventListener.Get(bt).onClick += OnClick;
    }

    public void OnClick(GameObject go)
    {
        Platform.buyGood(goodID);
    }
}
