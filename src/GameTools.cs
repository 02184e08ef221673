/*
 * Static NGUI helpers. One springs a scroll view so that an item sits at the centre of its panel.
 * The other two resize sprites to fit a box or a given height.
 */
using UnityEngine;

public static class GameTools
{
    public static void MoveToCenter(GameObject item)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(item);
        UIScrollView scrollView = panel != null ? panel.GetComponent<UIScrollView>() : null;
        if (scrollView == null)
        {
            return;
        }
        Transform panelTrans = panel.cachedTransform;
        Vector3[] corners = panel.worldCorners;
        // The centre of the panel's area in panel-local space, taken from the opposite world
        // corners 0 and 2.
        Vector3 center = panelTrans.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
        Vector3 offset = panelTrans.InverseTransformPoint(item.transform.position) - center;
        // Axes the scroll view cannot move on are zeroed, so the spring only moves along the
        // allowed axes.
        if (!scrollView.canMoveHorizontally)
        {
            offset.x = 0f;
        }
        if (!scrollView.canMoveVertically)
        {
            offset.y = 0f;
        }
        offset.z = 0f;
        // Moving the panel by -offset brings the item to the centre; 16 is the spring strength.
        SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, 16f);
    }

    public static void AdjustSprite(UISprite sprite, int w, int h)
    {
        // A zero size has no ratio to keep, so the box size is used as it is.
        if (sprite.width <= 0 || sprite.height <= 0)
        {
            sprite.width = w;
            sprite.height = h;
            return;
        }
        // The smaller ratio keeps the aspect and fits inside w by h. Example: 200x100 into 100x100
        // gives 0.5, so 100x50.
        float scale = Mathf.Min((float)w / sprite.width, (float)h / sprite.height);
        sprite.width = (int)(sprite.width * scale + 0.5f);
        sprite.height = (int)(sprite.height * scale + 0.5f);
    }

    public static void SpriteFitHeight(UISprite sprite, float h)
    {
        if (sprite.height > 0)
        {
            // Width scales by the height ratio, rounded; with height 0 only the height is set.
            sprite.width = (int)(sprite.width * h / sprite.height + 0.5f);
        }
        sprite.height = (int)h;
    }
}
