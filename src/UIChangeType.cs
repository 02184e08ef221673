/// <summary>
/// Chooses whether a UI change applies to width or height.
/// </summary>
public enum UIChangeType
{
    Width,
    Height
}
