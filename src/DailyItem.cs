/*
 * One day tile in a weekly login reward calendar: SetState shows the tile either as claimed or
 * with its rewards, and Claim grants that day's rewards through PlayerData and GameDataManager.
 * Days are 1-based and index the per-day tables at day - 1. Claim relies on the day and week that
 * the preceding SetState call stored.
 */
using UnityEngine;

public class DailyItem : MonoBehaviour
{
    public UISprite selectLight;
    public GameObject bottomShowSelectObj;
    public UISprite mainBg;
    public GameObject itemRewardObj;
    public UILabel dayTitle;
    public UILabel[] itemNum;
    public UISprite[] uiSprite;
    /// <summary>
    /// Added to wheelCoin on every claim, in both weeks.
    /// </summary>
    int[] coinNum = new int[7] { 1, 2, 1, 1, 1, 1, 3 };
    int[] typeFirstWeek = new int[7] { 1, 3, 2, 2, 1, 2, 4 };
    //1金币，2钻石，3齿轮，4坦克
    int[] numFirstWeek = new int[7] { 500, 1, 5, 10, 1500, 20, 1 };
    /// <summary>
    /// A 0 entry means the second week falls back to the first-week reward for that day.
    /// </summary>
    int[] typeSecondWeek = new int[7] { 0, 1, 0, 0, 0, 0, 1 };
    int[] numSecondWeek = new int[7] { 0, 1000, 0, 0, 0, 0, 2500 };
    int dayIdx;
    bool isFirstWeek;
    public void SetState(int day, bool claimed, bool first)
    {
        dayIdx = day;
        isFirstWeek = first;
        // Unclaimed days must be 1–7 because the tables are read at day - 1.
        dayTitle.text = "星期" + day.ToString();
        if (claimed)
        {
            itemRewardObj.SetActiveRecursively(false);
            mainBg.spriteName = "day" + day.ToString();
            bottomShowSelectObj.SetActiveRecursively(true);
        }
        else
        {
            itemRewardObj.SetActiveRecursively(true);
            bottomShowSelectObj.SetActiveRecursively(false);
            mainBg.spriteName = "kongbai";
            int num;
            // The second week uses its own reward only where typeSecondWeek is non-zero, so day 2
            // of week two shows 1000, while day 3 shows the first-week 5.
            if (first || typeSecondWeek[day - 1] == 0)
            {
                num = numFirstWeek[day - 1];
                // The two icons are switched only when the tile has exactly two sprites; other
                // layouts keep their icons.
                if (uiSprite.Length == 2)
                {
                    uiSprite[0].enabled = true;
                    uiSprite[1].enabled = false;
                }
            }
            else
            {
                if (uiSprite.Length == 2)
                {
                    uiSprite[0].enabled = false;
                    uiSprite[1].enabled = true;
                }
                num = numSecondWeek[day - 1];
            }
            // itemNum[0] always shows the wheel coin count, and itemNum[1] shows the day's main
            // reward.
            itemNum[0].text = "x" + coinNum[day - 1].ToString();
            itemNum[1].text = "x" + num.ToString();
        }
    }

    public void Claim()
    {
        PlayerData player = Singleton<GameDataManager>.Instance.playerData;
        player.wheelCoin += coinNum[dayIdx - 1];
        int type = 0; int num = 0;
        if (isFirstWeek || typeSecondWeek[dayIdx - 1] == 0)
        {
            type = typeFirstWeek[dayIdx - 1];
            num = numFirstWeek[dayIdx - 1];
        }
        else
        {
            type = typeSecondWeek[dayIdx - 1];
            num = numSecondWeek[dayIdx - 1];
        }
        // Types 1 and 2 add num to coins or gems, and types 3 and 4 call PlayerData methods with
        // fixed arguments, ignoring num; any other type grants nothing beyond the wheelCoin
        // already added.
        switch (type)
        {
            case 1:
                Singleton<GameDataManager>.Instance.CoinNum += num;
                break;
            case 2:
                Singleton<GameDataManager>.Instance.GemNum += num;
                break;
            case 3:
                player.BoughtOr(3);
                break;
            case 4:
                player.BoughtCar(2);
                break;
        }
    }
}
