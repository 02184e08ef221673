/*
 * One entry in a chapter list: Init unlocks or masks it according to the player's current chapter,
 * shows its star progress and title, and may scroll the list so that the entry is centred.
 * Clicking stores the chapter index on StoryModeLevelWin and switches to that window.
 */
using UnityEngine;


public class ChatperItem : MonoBehaviour
{
    public int chapterIdx;
    public UILabel starNum;
    public UILabel starPercent;
    public UILabel completeItem;
    public GameObject go;
    public UISprite maskSprite;
    public UILabel chapterTxt;
    public UILabel titleTxt;

    public void Init()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // Chapters up to and including currentChapter are unlocked; later ones get the mask and
        // lose their bottom panel.
        if (playerData.currentChapter >= chapterIdx)
        {
            EnableBt();
            SetStar(playerData.chapterStar[chapterIdx]);
            // Only the current chapter scrolls into view, and only past index 2, so the first
            // three chapters leave the list at its start.
            if (playerData.currentChapter == chapterIdx && chapterIdx > 2)
            {
                MoveToCenter();
            }
        }
        else
        {
            DisableBt();
        }

        chapterTxt.text = "章节 " + (chapterIdx + 1).ToString();
        titleTxt.text = CSVData.instance.chapterData[chapterIdx].title;
    }

    public void MoveToCenter()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        // Centring needs a clipped panel; a missing or unclipped panel leaves the list where it
        // is.
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView panelScrollView = panel.GetComponent<UIScrollView>();

            // Figure out the difference between the chosen child and the panel's center in local coordinates
            Vector3 localDelta = -panel.cachedTransform.InverseTransformPoint(transform.position);

            // On an axis the scroll view cannot move along, the target keeps the panel's current
            // position instead of the computed offset.
            if (!panelScrollView.canMoveHorizontally)
                localDelta.x = panel.cachedTransform.localPosition.x;

            if (!panelScrollView.canMoveVertically)
                localDelta.y = panel.cachedTransform.localPosition.y;

            // SpringPanel animates the panel toward the target position with strength 6.
            SpringPanel.Begin(panel.cachedGameObject, localDelta, 6f);
        }
    }

    void SetStar(int num)
    {
        // 15 stars counts as complete: the counter group is hidden and the completed label is
        // shown instead.
        if (num == 15)
        {
            completeItem.enabled = true;
            starNum.transform.parent.gameObject.SetActiveRecursively(false);
        }
        else
        {
            starNum.text = num.ToString();
            // Integer arithmetic truncates, so 7 stars gives 700 / 15 = 46%.
            starPercent.text = (num * 100 / 15).ToString() + "%";
        }
    }

    public void EnableBt()
    {
        maskSprite.enabled = false;
    }

    public void DisableBt()
    {
        Debug.Log("!! ChatperItem DisableBt ======");
        maskSprite.enabled = true;
        transform.FindChild("Bottom").gameObject.SetActiveRecursively(false);
    }

    public void OnClick()
    {
        Debug.Log("!! ChatperItem OnClick ======");
        StoryModeLevelWin.chapterIdx = chapterIdx;
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeLevelWin);
    }
}
