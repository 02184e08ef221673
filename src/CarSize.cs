/// <summary>
/// Size category of a car, either Small or Big.
/// </summary>
public enum CarSize
{
    Small,
    Big
}
