/// <summary>
/// Props a car can hold; None means no prop, which hides the match prop button.
/// </summary>
public enum PropType
{
    None,
    SpeedBallSmall,
    SpeedBallBig,
    Shield,
    Missile,
    Ice,
    Wave,
    Spike,
    Claw,
    SeekMissile,
    Mine,
    SolidDoor,
    TimeStop
}
