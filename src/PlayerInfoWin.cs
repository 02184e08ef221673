/*
 * Player info pop-up: on show it sets the logo and the name from the saved team index through
 * UINameDefine, and the close button hides it.
 */
using UnityEngine;

public class PlayerInfoView : WindowView
{
    public GameObject closeBt;
    public UISprite logo;
    public UILabel teamName;
}

public class PlayerInfoWin : WindowBase
{
    internal PlayerInfoView gameView;

    protected override void Register()
    {
        gameView = (PlayerInfoView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
    }

    public override void Show()
    {
        base.Show();
        // One index picks both the logo and the name.
        int idx = Singleton<GameDataManager>.Instance.playerData.myTeamIdx;
        gameView.logo.spriteName = UINameDefine.GetMyTeamLogoName(idx);
        gameView.teamName.text = UINameDefine.GetMyName(idx);
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}
