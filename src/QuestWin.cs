/*
 * Quest window for four daily and four weekly quests, built from the CSV tables and the saved
 * progress and claimed flags. State, Progress and Row all take the same index 0 to 7, with 4 to 7
 * mapped onto the weekly arrays. Show writes one label row per quest, and IsQuestFinished lets
 * other code ask whether any reward is waiting to be claimed.
 */
using UnityEngine;

public class QuestView : WindowView
{
    public GameObject closeBt;
    // The daily quests, then the weekly ones.
    public UILabel[] rows;
}

public class QuestWin : WindowBase
{
    internal QuestView gameView;

    public static bool IsQuestFinished()
    {
        // Checks all eight quests, whatever the number of rows in the view.
        for (int i = 0; i < 8; i++)
        {
            if (State(i) == 1)
            {
                return true;
            }
        }
        return false;
    }

    // Quest i (daily 0-3, weekly 4-7): 0 running, 1 reached and unclaimed, 2 claimed.
    static int State(int i)
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        bool daily = i < 4;
        int j = i % 4;
        // Claimed is checked before progress, so a claimed quest stays 2.
        if (daily ? playerData.dailyQuestClaimed[j] : playerData.weeklyQuestClaimed[j])
        {
            return 2;
        }
        // Row(i)[1] is the target value; for example, progress 5 against a target of 5 gives 1.
        if (Progress(i) >= Row(i)[1])
        {
            return 1;
        }
        return 0;
    }

    // The player's progress on quest i.
    static int Progress(int i)
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        if (i < 4)
        {
            return playerData.dailyQuestProgress[i];
        }
        return playerData.weeklyQuestProgress[i - 4];
    }

    // type, value and reward of quest i.
    static int[] Row(int i)
    {
        if (i < 4)
        {
            QuestDailyData d = CSVData.instance.questDailyData[i];
            return new int[] { d.type, d.value, d.reward };
        }
        QuestWeeklyData w = CSVData.instance.questWeeklyData[i - 4];
        return new int[] { w.type, w.value, w.reward };
    }

    protected override void Register()
    {
        gameView = (QuestView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
    }

    public override void Show()
    {
        base.Show();
        for (int i = 0; i < gameView.rows.Length; i++)
        {
            int[] row = Row(i);
            int progress = Progress(i);
            // Indexed by State: nothing, the reward as +amount, or OK.
            string[] marks = { "", "  +" + row[2], "  OK" };
            // The quest type's text takes the target as {0}. Progress is capped at the target, so
            // 7 of 5 shows 5/5.
            gameView.rows[i].text = string.Format(CSVData.instance.questTypeData[row[0]].quest, row[1]) + "  " + Mathf.Min(progress, row[1]) + "/" + row[1] + marks[State(i)];
        }
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}
