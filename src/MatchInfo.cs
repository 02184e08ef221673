[System.Serializable]
public class MatchInfo
{
    public int teamIdx1 = -1;
    public int teamIdx2;
    public int score1;
    public int score2;

    public static MatchInfo[] NewCup(int first)
    {
        MatchInfo[] cup = new MatchInfo[7];
        for (int i = 0; i < 7; i++)
        {
            cup[i] = new MatchInfo();
            cup[i].teamIdx2 = (first + i) % 10;
            if (i != 0 && i != 4 && i != 6)
            {
                cup[i].teamIdx1 = (first + (i == 5 ? 8 : 6 + i)) % 10;
            }
        }
        return cup;
    }
}
