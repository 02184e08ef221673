/// <summary>
/// The two team sides, with Red first at value 0.
/// </summary>
public enum TeamColor
{
    Red,
    Blue
}
