/// <summary>
/// One weapon row of weapon.csv; LoadData reads every row into an array.
/// </summary>
[System.Serializable]
public class WeaponData
{
    public string name;
    public string describe;
    public int cost;
    public int unit;

    public static WeaponData[] LoadData()
    {
        return (WeaponData[])CSVReader.GetObects(typeof(WeaponData), "Assets/csv/weapon.csv");
    }
}
