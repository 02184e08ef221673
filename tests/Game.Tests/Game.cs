/*
 * Gives the tests one way in: Start rebuilds the program's static state, writes a fresh save and
 * settings file into a new temporary folder and loads scene 0, and Do then feeds player commands
 * to one shared Commands instance. The other members find objects by scene path or read the game's
 * singletons, so they only make sense after Start. Test parallelization is turned off because all
 * runs share these statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, on a new save folder, and drives it with the player's commands.
/// </summary>
public static class Game
{
    static readonly Commands commands = new Commands();

    static Game()
    {
        // Walks up from the test binaries until a folder holding Assets is found, so the game's
        // relative paths resolve against the project folder; if none exists, GetDirectoryName ends
        // at null and Path.Combine throws.
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "Assets")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        Directory.SetCurrentDirectory(dir);
    }

    /// <summary>A new run of the program: every static back to its start value, the save written, scene 0 loaded.</summary>
    public static void Start(Action<PlayerData> save = null, Action<GameSetting> setting = null)
    {
        EngineHost.Reset();
        // Open generic types are skipped because their static fields cannot be set without type
        // arguments.
        foreach (Type t in typeof(UIScene).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Constants and readonly fields are left as they are; every other static goes to
                // its default, zero for value types and null otherwise, before the type
                // initializer sets it again.
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            if (t.TypeInitializer != null)
            {
                // Invoke skips a type initializer that has already run; a call through IL runs it again.
                System.Reflection.Emit.DynamicMethod init = new System.Reflection.Emit.DynamicMethod("init", null, null, t, true);
                init.GetILGenerator().Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
                init.GetILGenerator().Emit(System.Reflection.Emit.OpCodes.Ret);
                init.Invoke(null, null);
            }
        }
        // A new Guid folder per run keeps one test's save out of the next.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Directory.CreateDirectory(Application.persistentDataPath);
        PlayerData data = new PlayerData();
        // Tutorial state 3 is set before the callback so a test can still override it, as the
        // tutorial test does with 2.
        data.tutorialState = 3;
        if (save != null)
        {
            save(data);
        }
        GameSetting gs = new GameSetting();
        if (setting != null)
        {
            setting(gs);
        }
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerData.json"), JsonUtility.ToJson(data));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "GameSetting.json"), JsonUtility.ToJson(gs));
        Scenes.Start();
        // The short wait lets the first frames run so the menu is up before the caller looks at
        // it.
        Do("wait 0.2");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
        }
    }

    public static GameObject Find(string path)
    {
        return EngineHost.Find(path);
    }

    public static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    public static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    public static PlayerData Player
    {
        get { return Singleton<GameDataManager>.Instance.playerData; }
    }

    public static WindowBase Current
    {
        get { return Singleton<UIManager>.Instance.currentWin; }
    }
}
