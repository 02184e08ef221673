/// <summary>
/// Four UI car states, with Wait as the default at zero.
/// </summary>
public enum UICarState
{
    Wait,
    Rotation,
    RotateToTarget,
    Drag
}
