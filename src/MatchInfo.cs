[System.Serializable]
public class MatchInfo
{
    public int teamIdx1 = -1;
    public int teamIdx2;
    public int score1;
    public int score2;

    // The player (-1) plays matches 0, 4 and 6; the semi-finals and the final take their teams from the first round.
    public static MatchInfo[] NewCup(int first)
    {
        MatchInfo[] cup = new MatchInfo[7];
        for (int i = 0; i < 7; i++)
        {
            cup[i] = new MatchInfo();
        }
        for (int i = 0; i < 4; i++)
        {
            cup[i].teamIdx2 = (first + i) % 10;
            if (i != 0)
            {
                cup[i].teamIdx1 = (first + 6 + i) % 10;
            }
        }
        cup[4].teamIdx2 = cup[1].teamIdx2;
        cup[5].teamIdx1 = cup[2].teamIdx2;
        cup[5].teamIdx2 = cup[3].teamIdx2;
        cup[6].teamIdx2 = cup[5].teamIdx2;
        return cup;
    }
}
