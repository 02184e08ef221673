/*
 * One level button in the story-mode level list: Init fills its title and game type from CSV data,
 * unlocks or masks it according to the player's progress, shows its stars and may scroll the list
 * to it. Clicking stores the level in GlobalData and opens the level info window.
 */
using UnityEngine;

public class LevelItem : MonoBehaviour
{
    public UISprite mask;
    public UILabel title;
    public UILabel typeLabel;
    public GameObject[] stars;
    public GameObject[] unStars;
    public UISprite typeSprite;

    internal int levelIdx;
    int gameType;
    public static string[] typeSpriteName = new string[3] { "JingDian", "SheMen", "DaTaoSha" };
    public void Init(int pLevel)
    {
        title.text = "关卡 " + (pLevel + 1).ToString();
        LevelData levelData = CSVData.instance.levelData[pLevel];
        // CSV level types 1–3 map to indices 0–2 in both typeSpriteName and GlobalDefine.typeName.
        gameType = levelData.type - 1;
        typeSprite.spriteName = typeSpriteName[gameType];
        typeLabel.text = GlobalDefine.typeName[gameType];

        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // Levels up to and including currentLevel are playable; later ones are masked, lose their
        // collider and show no stars.
        if (playerData.currentLevel >= pLevel)
        {
            EnableButton();
            ShowStar(playerData.levelStar[pLevel]);
            // && binds tighter than ||, so this centres the current level when it is at position 3
            // or 4 in its group of five, or any completed level that ends a group; for example,
            // currentLevel 8 centres level 8 because 8 % 5 = 3.
            if (playerData.currentLevel == pLevel && pLevel % 5 > 2 || pLevel < playerData.currentLevel && pLevel % 5 == 4)
            {
                MoveToCenter();
            }
        }
        else
        {
            DisableButton();
            ShowStar(0);
        }

        // levelIdx is set last, and OnClick reads it, so Init must run before any click.
        this.levelIdx = pLevel;
    }

    public void MoveToCenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView panelScrollView = panel.GetComponent<UIScrollView>();

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 localDelta = -panel.cachedTransform.InverseTransformPoint(transform.position);

            if (!panelScrollView.canMoveHorizontally)
                localDelta.x = panel.cachedTransform.localPosition.x;

            if (!panelScrollView.canMoveVertically)
                localDelta.y = panel.cachedTransform.localPosition.y;

            SpringPanel.Begin(panel.cachedGameObject, localDelta, 6f);
        }
    }

    void ShowStar(int num)
    {
        for (int i = 0; i < 3; i++)
        {
            // num is a bit mask in which bit i lights star i, so 5 (binary 101) lights stars 0 and
            // 2.
            if ((num & (1 << i)) == 0)
            {
                stars[i].active = false;
                unStars[i].active = true;
            }
            else
            {
                stars[i].active = true;
                unStars[i].active = false;
            }
        }
    }

    void DisableButton()
    {
        // Without an enabled collider NGUI sends no click, so a locked level cannot be opened.
        collider.enabled = false;
        mask.enabled = true;
    }
    void EnableButton()
    {
        mask.enabled = false;
        collider.enabled = true;
    }

    public void OnClick()
    {
        // The chosen level goes into shared global state before the switch to StoryModeInfoWin.
        GlobalData.level = levelIdx;

        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeInfoWin);
    }
}
