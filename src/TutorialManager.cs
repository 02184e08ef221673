using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static bool isInTut;
    private bool isGarageStep;

    /// <summary>
    /// The garage step: the garage opens on the ornament tab with ornament 1 shown; buying it ends the tutorial.
    /// </summary>
    public void ShowGarage()
    {
        isGarageStep = true;
        Debug.Log("Tutorial: buy the ornament on the ornament tab");
    }

    void Update()
    {
        if (!isGarageStep)
        {
            return;
        }
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        if (playerData.hasBoughtOr[1])
        {
            isGarageStep = false;
            isInTut = false;
            playerData.tutorialState = 3;
            Debug.Log("Tutorial: finished");
        }
    }
}
