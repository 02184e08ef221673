/*
 * Holds the player's save and settings for the run. Awake loads each from a JSON file under the
 * persistent data path, and Save writes both back; quitting calls Save. The coin and gem setters
 * store the new total into playerData and then raise a static event, so listeners see every change
 * made through the properties. The class also sums a build's BP from the CSV tables and answers
 * two questions about showing the sale.
 */
using System;
using System.IO;
using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    public static bool isFirstEnter;
    public static event Action<int> onCoinNumChange;
    public static event Action<int> onGemNumChange;
    /// <summary>
    /// Static, so it keeps its value across windows for the whole run.
    /// </summary>
    private static bool hasShowSaleGarage;

    public PlayerData playerData;
    public GameSetting gameSetting;

    public int CoinNum
    {
        get { return playerData.coinNum; }
        set
        {
            playerData.coinNum = value;
            if (onCoinNumChange != null)
            {
                onCoinNumChange(value);
            }
        }
    }

    public int GemNum
    {
        get { return playerData.gemNum; }
        set
        {
            playerData.gemNum = value;
            if (onGemNumChange != null)
            {
                onGemNumChange(value);
            }
        }
    }

    // One keeper of the save for the whole run: the loading scene and quitting save what changed.
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        playerData = Load<PlayerData>("PlayerData.json");
        gameSetting = Load<GameSetting>("GameSetting.json");
    }

    // The saved one, else a new one.
    static T Load<T>(string file) where T : class, new()
    {
        string path = Path.Combine(Application.persistentDataPath, file);
        if (File.Exists(path))
        {
            T saved = JsonUtility.FromJson<T>(File.ReadAllText(path));
            // A null parse result falls through to new T(), the same as a missing file.
            if (saved != null)
            {
                return saved;
            }
        }
        return new T();
    }

    public void Save()
    {
        // The folder is created first so the two writes have a directory to write into.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerData.json"), JsonUtility.ToJson(playerData));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "GameSetting.json"), JsonUtility.ToJson(gameSetting));
    }

    void OnApplicationQuit()
    {
        Save();
    }

    public int GetBPValue(int carID, int wheelID, int ventID, int orID)
    {
        CSVData data = CSVData.instance;
        // Wheel and vent ids start at 1, so their rows sit at id - 1, while the car row sits at
        // carID itself. Example: carID 0, wheelID 1, ventID 1 reads carItemData[0], tyreData[0]
        // and rocketData[0].
        int bp = data.carItemData[carID].bp + data.tyreData[wheelID - 1].bp + data.rocketData[ventID - 1].bp;
        // orID 0 means no ornament and adds nothing.
        if (orID > 0)
        {
            bp += data.decorData[orID - 1].bp;
        }
        return bp;
    }

    public bool CouldShowSale()
    {
        return !playerData.hasBoughtSale;
    }

    public bool HaveShowSaleGarage()
    {
        // Returns false on the first call in a run and true on every later call.
        bool shown = hasShowSaleGarage;
        hasShowSaleGarage = true;
        return shown;
    }
}
