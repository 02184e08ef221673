/// <summary>
/// Static choices shared between scenes: the battle type, the level and the pitch index.
/// </summary>
public static class GlobalData
{
    public static BattleType gameType;
    public static int level;
    public static int PitchIdx = 1;
}
