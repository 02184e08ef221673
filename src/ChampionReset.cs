/*
 * Yes/no confirmation panel for resetting championship data. Start sets the label texts, hooks
 * both buttons and, with a 30% chance, calls a static Android Java method. Yes asks the
 * ChampionShipWin held by UIManager to reset its data, and both buttons then deactivate the panel.
 * Two helpers recursively log the child hierarchy and the label texts.
 */
using UnityEngine;

public class ChampionReset : MonoBehaviour
{
    public GameObject noBt;
    public GameObject yesBt;

    public void Start()
    {
        Debug.Log("!! ChampionReset Start ==================");
        noBt.GetComponentInChildren<UILabel>().text = "否";
        yesBt.GetComponentInChildren<UILabel>().text = "是";
        UIEventListener.Get(noBt).onClick += No;
        UIEventListener.Get(yesBt).onClick += Yes;
        // Each label is set only when its child path exists, so a missing Frame or Line1 is
        // skipped without error.
        if (transform.Find("Content/Frame/Line1"))
        {
            transform.Find("Content/Frame/Line1").GetComponentInChildren<UILabel>().text = "重置";
        }
        if (transform.Find("Content/Frame"))
        {
            transform.Find("Content/Frame").GetComponentInChildren<UILabel>().text = "要重置数据吗?";
        }
        // The integer Random.Range(0, 10) yields 0–9, so values 0–2 give a 30% chance.
        if (Random.Range(0, 10) < 3)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadInter");
            jc.Dispose();
        }
    }

    public void No(GameObject go)
    {
        this.gameObject.SetActiveRecursively(false);
    }

    public void Yes(GameObject go)
    {
        // The cast throws if the window registered under ChampionShipWin is of another type.
        ChampionShipWin thisWin = (ChampionShipWin)Singleton<UIManager>.Instance.GetWindowByName(WindowName.ChampionShipWin);
        thisWin.ResetData();
        this.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Depth-first walk that logs every parent/child name pair; the recursion depth equals the
    /// hierarchy depth.
    /// </summary>
    void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    void OnShowText(Transform parent)
    {
        // Collects the active labels in the whole subtree, including any label on the given object
        // itself.
        UILabel[] uiLabels = parent.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < uiLabels.Length; i++)
        {
            Debug.Log("!!字体父对象的名字是：" + uiLabels[i].transform.parent.name + "字体的名字是：" + uiLabels[i].transform.name + "字体是" + uiLabels[i].text);
        }
    }
}
