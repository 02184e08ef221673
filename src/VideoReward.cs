/*
 * Reward pop-up: ShowReward activates it with an icon and text, and a click on the background
 * hides it.
 */
using UnityEngine;

public class VideoReward : MonoBehaviour
{
    public GameObject bg;
    public UISprite sprite;
    public UILabel label;

    public void ShowReward(bool isDouble, string spriteName, string text)
    {
        gameObject.active = true;
        // The handler is assigned rather than added, so repeated calls leave one handler.
        UIEventListener.Get(bg).onClick = Close;
        sprite.spriteName = spriteName;
        label.text = text;
    }

    void Close(GameObject go)
    {
        gameObject.active = false;
    }
}
