/// <summary>
/// Three graphics quality levels, from lowest to highest.
/// </summary>
public enum Quality
{
    Low,
    Medium,
    High
}
