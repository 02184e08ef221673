/*
 * Fills one achievement row and checks completion. It uses the CSV tables together with each
 * achievement's saved level and progress.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
    public UILabel title;
    public UILabel typeLabel;
    public UILabel progressLabel;
    public UILabel rewardLabel;
    public UISprite rewardSprite;

    // Value (0) or reward (1) of the next level of achievement i; the last level once all three are reached.
    static int Next(int i, int kind)
    {
        AchievementData data = CSVData.instance.achievementData[i];
        int[] row = kind == 0 ? new int[] { data.v1, data.v2, data.v3 } : new int[] { data.r1, data.r2, data.r3 };
        // A saved level of 0, 1 or 2 picks the first, second or third column. Level 3 or higher
        // stays on the third.
        return row[Mathf.Min(Singleton<GameDataManager>.Instance.playerData.achievementLevel[i], 2)];
    }

    static bool IsFinished(int i)
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // An achievement counts as finished while a level is still open and progress has reached
        // that level's value. At level 3, nothing more is finished.
        return playerData.achievementLevel[i] < 3 && playerData.achievementProgress[i] >= Next(i, 0);
    }

    /// <summary>
    /// Returns the lowest finished index, or -1 when none is finished.
    /// </summary>
    public static int GetFirstAchievementFinished()
    {
        for (int i = 0; i < CSVData.instance.achievementData.Length; i++)
        {
            if (IsFinished(i))
            {
                return i;
            }
        }
        return -1;
    }

    public void Init(int i)
    {
        int value = Next(i, 0);
        title.text = CSVData.instance.achievementTypeData[i].title;
        typeLabel.text = string.Format(CSVData.instance.achievementTypeData[i].type, value);
        // Progress is capped at the target, so progress 7 against a value of 5 shows 5/5.
        progressLabel.text = Mathf.Min(Singleton<GameDataManager>.Instance.playerData.achievementProgress[i], value) + "/" + value;
        rewardLabel.text = "x" + Next(i, 1);
        // A unit of 0 shows one reward sprite, and any other value shows the second.
        rewardSprite.spriteName = CSVData.instance.achievementData[i].unit == 0 ? "luoshi" : "zhuanshi";
    }
}
