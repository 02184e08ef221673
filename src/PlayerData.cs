/// <summary>
/// The player's save, written as JSON: money, the ids of the equipped parts with matching owned
/// flags, level and chapter progress, two cups, and achievement and quest counters. Each Bought
/// method sets one owned flag.
/// </summary>
[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// Starting coin and gem amounts for a new save.
    /// </summary>
    public int coinNum = 1000;
    public int gemNum = 10;
    public int wheelCoin;
    public bool hasBoughtSale;

    public int carID;
    /// <summary>
    /// Wheel and vent ids start at 1, so index 0 of their owned arrays stays false and id 1 is
    /// owned from the start.
    /// </summary>
    public int wheelID = 1;
    public int ventID = 1;
    /// <summary>
    /// orID 0 means no ornament; fire 0 and weapon 0 are owned from the start.
    /// </summary>
    public int orID;
    public int fireID;
    public int weaponID;
    /// <summary>
    /// -1 means no boost is chosen; SelectItem sets it to a row of the instrument table.
    /// </summary>
    public int boostID = -1;
    public bool[] hasBoughtCar = new bool[6] { true, false, false, false, false, false };
    public bool[] hasBoughtWheel = new bool[7] { false, true, false, false, false, false, false };
    public bool[] hasBoughtVent = new bool[7] { false, true, false, false, false, false, false };
    public bool[] hasBoughtOr = new bool[10];
    public bool[] hasBoughtFire = new bool[10] { true, false, false, false, false, false, false, false, false, false };
    public bool[] hasBoughtWeapon = new bool[10] { true, false, false, false, false, false, false, false, false, false };

    public int playerLevel;
    public int tutorialState;
    public int currentChapter;
    public int[] chapterStar = new int[3];
    public int currentLevel;
    public int[] levelStar = new int[15];

    public int myTeamIdx;
    /// <summary>
    /// The league menu reads each cup state in steps of three per round.
    /// </summary>
    public int cup1State;
    public int cup2State;
    /// <summary>
    /// The two cups start their team indices at different offsets, 0 and 3.
    /// </summary>
    public MatchInfo[] normalMatchCup = MatchInfo.NewCup(0);
    public MatchInfo[] deathCup = MatchInfo.NewCup(3);
    public int maxBP;

    public int[] achievementProgress = new int[21];
    public int[] achievementLevel = new int[21];
    public int[] dailyQuestProgress = new int[4];
    public bool[] dailyQuestClaimed = new bool[4];
    public int[] weeklyQuestProgress = new int[4];
    public bool[] weeklyQuestClaimed = new bool[4];

    public void BoughtCar(int id)
    {
        hasBoughtCar[id] = true;
    }

    /// <summary>
    /// The rocket is the vent part, so this sets hasBoughtVent.
    /// </summary>
    public void BoughtRocket(int id)
    {
        hasBoughtVent[id] = true;
    }

    /// <summary>
    /// The tyre is the wheel part, so this sets hasBoughtWheel.
    /// </summary>
    public void BoughtTyre(int id)
    {
        hasBoughtWheel[id] = true;
    }

    public void BoughtOr(int id)
    {
        hasBoughtOr[id] = true;
    }

    public void BoughtWeapon(int id)
    {
        hasBoughtWeapon[id] = true;
    }
}
