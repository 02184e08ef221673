/*
 * Video-ad reward button: while enabled it is registered with the VideoAdsManager. It shows the
 * sprite and "+amount" that the manager gives for its reward type and shop context, and on click
 * it asks for an ad only when one is ready.
 */
using UnityEngine;

public class VideoAdBtn : MonoBehaviour
{
    public GlobalDefine.VideoAdsRewardType rewardType;
    public bool isInCoinShop;
    public UISprite sprite;
    public UILabel amount;
    private VideoAdsManager manager;

    void OnEnable()
    {
        manager = VideoAdsManager.Instance;
        manager.RegisterBtn(this);
        UpdateUi();
    }

    void OnDisable()
    {
        // This is false if OnEnable never ran or if the manager was destroyed.
        if (manager)
        {
            manager.UnregisterBtn(this);
        }
    }

    public void UpdateUi()
    {
        sprite.spriteName = manager.GetSpriteName(rewardType, isInCoinShop);
        amount.text = "+" + manager.GetRewardNum(rewardType, isInCoinShop);
    }

    public void OnWatchVideoAdsFinished()
    {
        UpdateUi();
    }

    void OnClick()
    {
        if (manager.IsVideoAdsReady())
        {
            manager.WatchVideoAds(rewardType, isInCoinShop);
        }
    }
}
