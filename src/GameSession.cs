/// <summary>
/// The two team scores of the current match, each counted from zero.
/// </summary>
public class GameSession
{
    public int blueScores;
    public int redScores;
}
