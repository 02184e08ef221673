/// <summary>
/// Holds the current graphics quality for the app, starting at High.
/// </summary>
public static class QualityManager
{
    public static Quality CurrentQuality { get; set; } = Quality.High;
}
