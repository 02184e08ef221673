/*
 * Pre-match screen for a championship: it shows both team logos, the rule name and the player's
 * current weapon and boost, and it lets the player open selection popups before the game loads.
 * The window reads the active cup's state and bracket from PlayerData according to
 * GlobalData.gameType. When a selection popup returns, ChildWinBack refreshes only the matching
 * icon. Back returns to the championship bracket window, and Next calls Loading.LoadToGame.
 */
using UnityEngine;

public class ChampionShipInfoView : WindowView
{
    public GameObject backBt;
    public GameObject nextBt;
    public GameObject selectWeapon;
    public GameObject selectBoost;
    public UISprite prop;
    public UISprite boostSprite;
    public UISprite boostLight;
    public UISprite boostBoard;
    public UILabel ruleTxt;
    public UISprite myLogo;
    public UISprite opLogo;
    /// <summary>
    /// Indexed by weapon ID, so an ID outside 0–9 throws in UpdateCurrentWeapon.
    /// </summary>
    string[] propsSpriteName = new string[10] { "huojian_anniu", "hudun_anniu", "chongjibo_anniu", "dingci_anniu", "bingdong_anniu", "dilei_anniu", "gouzhua_anniu", "genzhonghuojian_anniu", "tiemen_anniu", "shijian_anniu" };
    /// <summary>
    /// Indexed by boost IDs 0–5; a negative ID means no boost and is handled separately.
    /// </summary>
    string[] boostSpriteName = new string[6] { "boost01", "boost02", "boost03", "boost04", "boost05", "boost06" };
    public void UpdateCurrentWeapon(int idx)
    {
        Debug.Log("!! ChampionShipInfoView UpdateCurrentWeapon ===" + idx);
        prop.spriteName = propsSpriteName[idx];
        GameTools.AdjustSprite(prop, 65, 65);
    }

    public void UpdateCurrentBoost(int idx)
    {
        Debug.Log("!! ChampionShipInfoView UpdateCurrentBoost ===" + idx);
        // A negative ID shows the placeholder sprite with the highlight on and the board hidden;
        // any other ID shows that boost with the board on and the highlight off.
        if (idx < 0)
        {
            boostSprite.spriteName = "jiahao";
            boostBoard.enabled = false;
            boostLight.enabled = true;
        }
        else
        {
            boostBoard.enabled = true;
            boostLight.enabled = false;
            boostSprite.spriteName = boostSpriteName[idx];
        }

        GameTools.AdjustSprite(boostSprite, 65, 65);
    }

    void Start()
    {
        Debug.Log("!! QuickPlayInfoView Strate =====");
        backBt.GetComponentInChildren<UILabel>().text = "返回";
        nextBt.GetComponentInChildren<UILabel>().text = "下一步";
    }
}

public class ChampionShipInfoWin : WindowBase
{
    internal ChampionShipInfoView gameView;

    public override void Show()
    {
        base.Show();

        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        int state;
        MatchInfo[] cupData;
        if (GlobalData.gameType == BattleType.NormalMatch)
        {
            state = playerData.cup1State;
            cupData = playerData.normalMatchCup;
        }
        else
        {
            state = playerData.cup2State;
            cupData = playerData.deathCup;
        }
        // The opponent follows the cup state: states 0–2 read match 0, states 3–5 read match 4,
        // and state 6 or higher reads match 6, so state 4 reads cupData[4].teamIdx2.
        int otherTeamIdx = 0;
        if (state < 3)
        {
            otherTeamIdx = cupData[0].teamIdx2;
        }
        else if (state < 6)
        {
            otherTeamIdx = cupData[4].teamIdx2;
        }
        else
        {
            otherTeamIdx = cupData[6].teamIdx2;
        }
       
        // Logo sprite names are 1-based: the player's team uses an m prefix and the opponent uses
        // the plain number, the same scheme as CupTeam.ShowTeam.
        gameView.myLogo.spriteName = "m" + (playerData.myTeamIdx + 1).ToString();
        gameView.opLogo.spriteName = (otherTeamIdx + 1).ToString();

        if (GlobalData.gameType == BattleType.NormalMatch)
            gameView.ruleTxt.text = "Regular Match";
        else
            gameView.ruleTxt.text = "Battle Royale Match";
        // The weapon and boost icons are refreshed on every show as well as when a popup returns.
        gameView.UpdateCurrentWeapon(Singleton<GameDataManager>.Instance.playerData.weaponID);
        gameView.UpdateCurrentBoost(Singleton<GameDataManager>.Instance.playerData.boostID);
    }

    public override void ChildWinBack(WindowBase child)
    {
        base.ChildWinBack(child);
        // Only the icon that belongs to the returning popup is refreshed; any other child window
        // changes nothing here.
        if (child.winName == WindowName.SelectItem)
        {
            gameView.UpdateCurrentBoost(Singleton<GameDataManager>.Instance.playerData.boostID);
        }
        else if (child.winName == WindowName.SelectWeapon)
        {
            gameView.UpdateCurrentWeapon(Singleton<GameDataManager>.Instance.playerData.weaponID);
        }
    }

    protected override void Register()
    {
        // gameView is assigned here and must be set before Show or ChildWinBack use it.
        gameView = (ChampionShipInfoView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBackBtClick;
        UIEventListener.Get(gameView.nextBt).onClick += OnNextBtClick;
        UIEventListener.Get(gameView.selectWeapon).onClick += SelectWeapon;
        UIEventListener.Get(gameView.selectBoost).onClick += SelectBoost;
    }

    public override void OnEscape()
    {
        // Escape acts exactly like the back button; the handler ignores its argument, so null is
        // passed.
        this.OnBackBtClick(null);
    }

    void SelectWeapon(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.SelectWeapon, true);
    }

    void SelectBoost(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowPopWin(WindowName.SelectItem, true);
    }

    void OnBackBtClick(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
    }

    void OnNextBtClick(GameObject go)
    {
        Loading.LoadToGame();
    }
}
