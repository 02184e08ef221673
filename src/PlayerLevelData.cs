/// <summary>
/// One player level row, with experience and weapon time, read as an array from the player level
/// CSV.
/// </summary>
[System.Serializable]
public class PlayerLevelData
{
    public int exp;
    public float weaponTime;

    public float GetWeaponTime()
    {
        return weaponTime;
    }

    public static PlayerLevelData[] LoadData()
    {
        return (PlayerLevelData[])CSVReader.GetObects(typeof(PlayerLevelData), "Assets/csv/player_level.csv");
    }
}
