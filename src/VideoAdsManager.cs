/*
 * Persistent singleton that handles rewarded video ads. It picks the reward type, icon and amount
 * each ad offers, grants coins or gems when an ad is watched, counts watches since the last reset
 * and keeps registered ad buttons up to date. The watch count and the time of the last watch live
 * in GameDataManager's game settings, and Start clears the count once more than a day has passed.
 * After each reward, every registered button is refreshed and notified. GetSpriteName,
 * GetRewardNum and WatchVideoAds all use the same count check for Coin versus Gem, so the icon and
 * number a button shows match what is granted.
 */
using UnityEngine;
using System.Collections.Generic;
using static GlobalDefine;
using System;

public class VideoAdsManager : MonoBehaviour
{
    #region internal attribute

    public VideoReward reward;

    #endregion internal attribute
    #region DataMember
    /// <summary>
    /// Serializes the lazy lookup in Instance.
    /// </summary>
    private static object _lock = new object();
    /// <summary>
    /// Set on quit so that Instance returns null during shutdown instead of creating a new object.
    /// </summary>
    private static bool applicationIsQuitting = false;
    private static VideoAdsManager _instance;
  
    public List<VideoAdBtn> videoBtns;
    readonly string CoinSpriteName = "luoshi";
    readonly string GemSpriteName = "zhuanshi";
    readonly string SpinSpriteName = "yingbi";
    readonly string ExtraInfo = "Congratulations!";

    #endregion DataMember

    public VideoReward RewardDlg
    {
        get
        {
            if (reward == null)
            {
                // Expects a UIRoot in the scene with a "VideoAds/VideoReward" child; the component
                // found there is cached in reward.
                var trans = (FindObjectOfType(typeof(UIRoot)) as UIRoot).transform.Find("VideoAds/VideoReward");
                reward = trans.GetComponent<VideoReward>();
                Debug.LogError("RewardDlg is null: " + (null == reward));
            }
            return reward;
        }
    }


    #region UnityMethod

    public void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }
    public static VideoAdsManager Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                Debug.LogError("AppIsQuiting");
                return null;
            }
            lock (_lock)
            {
                // Uses an instance already in the scene if one exists; otherwise creates a new
                // GameObject that carries this component.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof( VideoAdsManager )) as VideoAdsManager;

                    if (!_instance)
                    {
                        var go = new GameObject
                        {
                            name = "VideoAdsManager"
                        };

                        _instance = go.AddComponent(typeof( VideoAdsManager )) as VideoAdsManager;
                    }
                }

                return _instance;
            }
        }
    }

    void Awake() 
	{
		// A second copy, such as one in a reloaded scene, destroys itself so that only the first
		// copy survives across loads.
		if (_instance != null && _instance != this) {
			DestroyImmediate (gameObject);
			return;
		}
		_instance = this;

		DontDestroyOnLoad (gameObject);
	}

	void Start () {
        CheckNewDay();
	}

    /// <summary>
    /// 检测日期变化
    /// </summary>
    private void CheckNewDay()
    {
        TimeSpan ts;
        try
        {
            // Parse reads the text in the current culture, matching the "G" format written in
            // OnWatchVideoAdsFinished. Missing or unreadable text counts as infinitely long ago.
            ts = DateTime.Now - DateTime.Parse(Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime);
        }
        catch (Exception e)
        {
            ts = TimeSpan.MaxValue;
            Debug.LogError(e);
        }
        Debug.LogError("Diff days: " + ts.TotalDays);
        // Elapsed time decides, not the calendar date. A watch 20 hours ago gives 0.83 days and
        // keeps the count, while 30 hours gives 1.25 and resets it.
        if (ts.TotalDays > 1)
        {
            Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday = 0;
            Debug.LogError("watchVideoCntToday: " + Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday);
            RefreshBtns();
        }
    }


    private void RefreshBtns()
    {
        Debug.Log("!! VideoAdsManager RefreshBtns =================");
        if (videoBtns == null)
        {
            return;
        }
        for (int i = 0; i < videoBtns.Count; i++)
        {
            videoBtns[i].UpdateUi();
        }
    }
    #endregion UnityMethod

    #region PublicMethod
    public void RegisterBtn(VideoAdBtn btn)
    {
        if (videoBtns == null)
        {
            videoBtns = new List<VideoAdBtn>();
        }
        // Duplicate registrations are ignored.
        if (!videoBtns.Contains(btn))
        {
            videoBtns.Add(btn);
        }
    }

    public void UnregisterBtn(VideoAdBtn btn)
    {
        if (videoBtns == null)
        {
            return;
        }
        if (videoBtns.Contains(btn))
        {
            videoBtns.Remove(btn);
        }
    }

    public string GetSpriteName(VideoAdsRewardType type, bool isInCoinShop = false)
    {
        if (isInCoinShop)
        {
            return GetSpriteNameByType(VideoAdsRewardType.Coin);
        }
        if (type == VideoAdsRewardType.Coin || type == VideoAdsRewardType.Gem)
        {
            // Below 100000000 watches the Gem icon is used, otherwise the Coin icon; in the coin
            // shop it is always Coin.
            if (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 100000000)
            {
                return GetSpriteNameByType(VideoAdsRewardType.Gem);
            }
            else
            {
                return GetSpriteNameByType(VideoAdsRewardType.Coin);
            }
        }
        else
        {
            return GetSpriteNameByType(type);
        }
    }
    public int GetRewardNum(VideoAdsRewardType type, bool isInCoinShop = false)
    {
        Debug.Log("!! VideoAdsManager GetRewardNum ==============");
        if (isInCoinShop)
        {
            // The coin shop always offers 200, the same amount the Coin reward grants.
            return 200;
        }
        switch (type)
        {
            case VideoAdsRewardType.Coin:
            case VideoAdsRewardType.Gem:
                if (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 100000000)
                {
                    return 2;
                }
                else
                {
                    return 200;
                }
            // Spin and Double report amounts here, but OnWatchVideoAdsFinished grants nothing for
            // them.
            case VideoAdsRewardType.Spin:
                return 1;
            case VideoAdsRewardType.Double:
                return 2;
        }

        return 0;
    }

    public void OnVideoAdsReady()
    {
        Debug.Log("!! VideoAdsManager OnVideoAdsReady =================");
        // Unlike RefreshBtns, this loop needs videoBtns to be set, either through RegisterBtn or
        // in the inspector.
        for (int i = 0; i < videoBtns.Count; i++)
        {
            videoBtns[i].UpdateUi();
        }
    }

    public bool IsVideoAdsReady()
    {
        return Platform.IsUnityAdsReady();
    }

    public void WatchVideoAds(GlobalDefine.VideoAdsRewardType type, bool isInCoinShop=false)
	{
        // The type is rewritten by the same rules GetSpriteName uses, and the reward is then
        // granted at once.
        if (isInCoinShop)
        {
            type = VideoAdsRewardType.Coin;
        }
        else if(type == VideoAdsRewardType.Coin || type == VideoAdsRewardType.Gem)
        {
            if (Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday < 100000000)
            {
                type = VideoAdsRewardType.Gem;
            }
            else
            {
                type = VideoAdsRewardType.Coin;
            }
        }

        OnWatchVideoAdsFinished(type);
	}

    private void OnWatchVideoAdsFinished(GlobalDefine.VideoAdsRewardType type)
    {
        int num = 0;
        switch (type)
        {
            case VideoAdsRewardType.Coin:
                num = 200;
                Singleton<GameDataManager>.Instance.CoinNum += num;
                break;
            case VideoAdsRewardType.Gem:
                num = 2;
                Singleton<GameDataManager>.Instance.GemNum += num;
                break;
            case VideoAdsRewardType.Spin:
                break;
            default:
                num = 0;
                break;
        }
        // Spin and any other type leave num at 0, so no reward dialog appears.
        if (num > 0)
        {
            RewardDlg.ShowReward(false, GetSpriteNameByType(type), "+" + num);
        }
        Debug.LogError("RewardNum: " + num);
        // The timestamp and count are updated for every type, whether or not anything was granted.
        Singleton<GameDataManager>.Instance.gameSetting.lastWatchVideoAdsTime = DateTime.Now.ToString("G");
        Singleton<GameDataManager>.Instance.gameSetting.watchVideoCntToday++;
        RefreshBtns();
        // This loop also needs videoBtns to be non-null, as in OnVideoAdsReady.
        for (int i = 0; i < videoBtns.Count; i++)
        {
            videoBtns[i].OnWatchVideoAdsFinished();
        }
    }

    private string GetSpriteNameByType(VideoAdsRewardType type)
    {
        switch (type)
        {
            case VideoAdsRewardType.Coin:
                return CoinSpriteName;
            case VideoAdsRewardType.Gem:
                return GemSpriteName;
            case VideoAdsRewardType.Spin:
                return SpinSpriteName;
            case VideoAdsRewardType.Double:
                return CoinSpriteName;
        }
        // Any type not listed above gets null.
        return null;
    }

    #endregion
}
