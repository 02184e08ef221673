/// <summary>
/// Match modes: NormalMatch selects the first cup's state and bracket, and any other mode selects
/// the death cup.
/// </summary>
public enum BattleType
{
    NormalMatch,
    BattleRoyale
}
