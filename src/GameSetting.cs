/// <summary>
/// Audio switches and video-ad tracking, saved as JSON by the data manager.
/// </summary>
[System.Serializable]
public class GameSetting
{
    public bool isMusicOn = true;
    public bool isSoundOn = true;
    public string lastWatchVideoAdsTime = System.DateTime.MinValue.ToString("G");
    public int watchVideoCntToday;
}
