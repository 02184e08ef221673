/*
 * Switches scenes in two steps through a loading scene at build index 1. The static loaders record
 * the destination in nextLevel and load scene 1. When that scene starts, this component saves game
 * data, collects garbage and loads the destination asynchronously while a bar shows progress.
 * Scene 0 counts as the UI scene and scene 2 as the game.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public UISprite loadingBar;

    /// <summary>
    /// Static, so it survives the load of scene 1; it defaults to the UI scene.
    /// </summary>
    public static int nextLevel = 0;

    public static void LoadToUI()
    {
        nextLevel = 0;
        Application.LoadLevel(1);
    }

    public static void LoadToGame()
    {
        nextLevel = 2;
        Application.LoadLevel(1);
    }

    public static bool IsUIScene()
    {
        return Application.loadedLevel == 0;
    }

    AsyncOperation async;
    IEnumerator Start()
    {
        // Game data is saved before the destination scene loads.
        Singleton<GameDataManager>.Instance.Save();
        System.GC.Collect();
        async = Application.LoadLevelAsync(nextLevel);
        yield return async;
    }

    void Update()
    {
        if (loadingBar)
        {
            // progress runs from 0 to 1, the same range as fillAmount.
            loadingBar.fillAmount = async.progress;
        }
    }
}
