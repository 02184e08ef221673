/// <summary>
/// Display names of the three modes and the kinds of video-ad reward.
/// </summary>
public static class GlobalDefine
{
    public static string[] typeName = new string[3] { "Classic", "Shoot-out", "Battle Royale" };

    public enum VideoAdsRewardType
    {
        Coin,
        Gem,
        Spin,
        Double
    }
}
