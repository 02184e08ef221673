/// <summary>
/// One lucky wheel slot: a reward type and its amount.
/// </summary>
[System.Serializable]
public class LuckyWheelData
{
    public int type;
    public int num;
}
