/*
 * Header bar shared by the menu windows: it shows the coin and gem totals, opens the quest, player
 * info, achievement, settings and shop popups, and flags finished quests. The totals stay current
 * through GameDataManager's static change events, which OnEnable subscribes to and OnDisable
 * removes, so a disabled header gets no updates. Awake wires the buttons and sets the totals.
 */
using UnityEngine;

public class CommonHead : MonoBehaviour
{
    public GameObject questBt;
    public GameObject playerInfoBt;
    public GameObject cupBt;
    public GameObject settingBt;
    public UILabel gemTxt;
    public UILabel coinTxt;
    public GameObject buy_screws;
    public GameObject buy_gem;
    public UISprite quesetNewSprite;
    public UISprite quesetNewLight;
    string[] spriteName = new string[3] { "duibiaoxiaotu1", "duibiaoxiaotu2", "duibiaoxiaotu3" };

    void Awake()
    {
        UIEventListener.Get(questBt).onClick += OnQuest;
        UIEventListener.Get(playerInfoBt).onClick += OnPlayerInfo;
        UIEventListener.Get(cupBt).onClick += OnCup;
        UIEventListener.Get(settingBt).onClick += OnSetting;

        UIEventListener.Get(buy_screws).onClick += BuyCoin;
        UIEventListener.Get(buy_gem).onClick += BuyGem;

        // The button handlers are added in Awake, which runs once per object, so re-enabling the
        // header does not add them twice.
        SetCoinNum(Singleton<GameDataManager>.Instance.CoinNum);
        SetGemNum(Singleton<GameDataManager>.Instance.GemNum);
    }
    void BuyCoin(GameObject go)
    {
        // The shop tab is chosen through a static setter before the popup opens.
        ShopWin.SetCoinTab();
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, true);
    }
    void BuyGem(GameObject go)
    {
        ShopWin.SetGemTab();
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.ShopWin, true);
    }
    void OnEnable()
    {
        // Static events outlive this object; the matching removal in OnDisable keeps them from
        // calling into a disabled or destroyed header.
        GameDataManager.onCoinNumChange += SetCoinNum;
        GameDataManager.onGemNumChange += SetGemNum;

        // The totals are read again on enable because changes made while the header was disabled
        // were not received.
        SetCoinNum(Singleton<GameDataManager>.Instance.CoinNum);
        SetGemNum(Singleton<GameDataManager>.Instance.GemNum);

        // The quest marker and its light are always switched together.
        quesetNewLight.enabled = quesetNewSprite.enabled = QuestWin.IsQuestFinished();
    }

    void OnDisable()
    {
        GameDataManager.onCoinNumChange -= SetCoinNum;
        GameDataManager.onGemNumChange -= SetGemNum;
    }

    void SetCoinNum(int num)
    {
        coinTxt.text = num.ToString();
    }

    void SetGemNum(int num)
    {
        gemTxt.text = num.ToString();
    }

    void OnPlayerInfo(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.PlayerInfoWin, true);
    }

    void OnCup(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.AchievementWin, true);
    }

    void OnQuest(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.QuestWin, true);
        // Opening quests clears the marker until the next enable or Refresh computes it again.
        quesetNewLight.enabled = quesetNewSprite.enabled = false;
    }

    void OnSetting(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.SettingWin, true);
    }

    public void Refresh()
    {
        quesetNewLight.enabled = quesetNewSprite.enabled = QuestWin.IsQuestFinished();
    }
}
