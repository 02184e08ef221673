/*
 * League menu window. It shows the progress of two cups from their saved states, goes back to the
 * main window on back or escape, and opens the championship window with the battle type taken from
 * the pressed button's index.
 */
using UnityEngine;

public class LeagueMenuWin : WindowBase
{
    internal LeagueMenuView gameView;

    protected override void Register()
    {
        gameView = (LeagueMenuView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBackBtClick;
        for (int i = 0; i < gameView.menuButton.Length; i++)
        {
            UIEventListener.Get(gameView.menuButton[i]).onClick += OnMenuClick;
        }
    }

    public override void Show()
    {
        base.Show();
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // Only two states exist, so cupsNum must have at most two labels.
        int[] states = { playerData.cup1State, playerData.cup2State };
        // Example: state 4 gives 4/3+1 = 2, so 2/3; any state of 6 or more caps at 3/3.
        for (int i = 0; i < gameView.cupsNum.Length; i++)
        {
            // The round reached in the cup: first round, semi-final, final.
            gameView.cupsNum[i].text = Mathf.Min(states[i] / 3 + 1, 3) + "/3";
        }
    }

    public override void OnEscape()
    {
        OnBackBtClick(null);
    }

    void OnBackBtClick(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
    }

    void OnMenuClick(GameObject go)
    {
        // The button's array index becomes the BattleType value, so the button order must follow
        // the enum.
        GlobalData.gameType = (BattleType)System.Array.IndexOf(gameView.menuButton, go);
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipWin);
    }
}
