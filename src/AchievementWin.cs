/*
 * Shows the achievement window: on the first show it builds a horizontal row of 21 item widgets by
 * cloning a template item, and on every show it initialises each item by its index and may scroll
 * to the index returned by AchievementItem.GetFirstAchievementFinished. AchievementView holds the
 * scene references, and AchievementWin casts the base view to it in Register, which must run
 * before Show. The close button routes to Hide.
 */
using UnityEngine;

public class AchievementView : WindowView
{
    public GameObject closeBt;
    public AchievementItem firstItem;
    /// <summary>
    /// Null until the first Show fills it; after that the same 21 items are reused.
    /// </summary>
    internal AchievementItem[] achievementItem;
}

public class AchievementWin : WindowBase
{
    internal AchievementView gameView;
    internal int currentIdx;

    protected override void Register()
    {
        base.Register();
        gameView = (AchievementView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
    }

    public override void Show()
    {
        Debug.Log("!! AchievementWin Show ==============");

        base.Show();

        Transform parent = gameView.firstItem.transform.parent;
        // The row is built only once, so later shows never clone the template again.
        if (gameView.achievementItem == null)
        {
            gameView.achievementItem = new AchievementItem[21];
            gameView.achievementItem[0] = gameView.firstItem;
            for (int i = 1; i < 21; i++)
            {
                Transform trans = Object.Instantiate(gameView.firstItem.transform) as Transform;
                trans.parent = parent;
                // Clones sit 180 units apart under the template's parent, so item 3 is at x = 540;
                // the template itself stays at index 0.
                trans.localPosition = new Vector3(180 * i, 0, 0);
                trans.localScale = Vector3.one;
                gameView.achievementItem[i] = trans.GetComponent<AchievementItem>();
            }
        }
        for (int i = 0; i < 21; i++)
        {
            gameView.achievementItem[i].Init(i);
        }

        int idx = AchievementItem.GetFirstAchievementFinished();
        // Only indices above 3 trigger centring, so early items leave the row at its start; idx
        // must be below 21 to index the array.
        if (idx > 3)
        {
            GameTools.MoveToCenter(gameView.achievementItem[idx].gameObject);
        }

        // The integer Random.Range excludes its upper bound and yields 0–9, so values 0 and 1 give
        // about a 20% chance of the Java static call.
        if (Random.Range(0, 10) < 2)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
            jc.CallStatic("mediaLoadInter");
            jc.Dispose();
        }
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}
