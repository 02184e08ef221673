/*
 * Draws the championship bracket for the current match mode from the saved cup and its progress
 * state. It also handles the back, next and reset buttons. Show walks the view's team slots, pairs
 * each with a match, and hides slots of rounds not yet reached. ResetData draws a fresh cup and
 * restarts progress before redrawing.
 */
using UnityEngine;

public class ChampionShipWin : WindowBase
{
    internal ChampionShipView gameView;

    protected override void Register()
    {
        gameView = (ChampionShipView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBackBtClick;
        UIEventListener.Get(gameView.nextBt).onClick += OnNextBtClick;
        UIEventListener.Get(gameView.resetBt).onClick += OnResetBtClick;
    }

    public override void Show()
    {
        base.Show();
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        bool isNormal = GlobalData.gameType == BattleType.NormalMatch;
        int state = isNormal ? playerData.cup1State : playerData.cup2State;
        MatchInfo[] cup = isNormal ? playerData.normalMatchCup : playerData.deathCup;
        gameView.title.text = isNormal ? "Regular Match" : "Battle Royale Match";
        // Matches 0-3 are the first round, 4-5 the semi-finals and 6 the final; each round starts 3 states later.
        // Slots 2i and 2i+1 are the two sides of match i.
        for (int i = 0; i < gameView.teams.Length; i++)
        {
            MatchInfo match = cup[i / 2];
            // Equal scores count as unplayed: the match's line stays off and both slots read VS.
            bool played = match.score1 != match.score2;
            bool first = i % 2 == 0;
            if (first && i / 2 < gameView.lineSprites.Length)
            {
                gameView.lineSprites[i / 2].enabled = played;
            }
            // Slots 0 to 7 need state 0, slots 8 to 11 need state 3, and slots 12 and up need
            // state 6. So with state 3, every slot from 12 on is hidden.
            int roundState = 0;
            if (i >= 12)
            {
                roundState = 6;
            }
            else if (i >= 8)
            {
                roundState = 3;
            }
            if (state < roundState)
            {
                gameView.HideIdx(i);
                continue;
            }
            CupTeam team = gameView.teams[i];
            team.logo.enabled = team.name.enabled = gameView.scoresLable[i].enabled = true;
            if (first)
            {
                team.ShowTeam(match.teamIdx1);
                gameView.scoresLable[i].text = played ? match.score1.ToString() : "VS";
            }
            else
            {
                team.ShowTeam(match.teamIdx2);
                gameView.scoresLable[i].text = played ? match.score2.ToString() : "VS";
            }
        }
    }

    public void ResetData()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        // Random.Range with ints excludes the upper bound, so the new cup gets a value from 0 to
        // 9. Only the current mode's cup and state are reset.
        MatchInfo[] cup = MatchInfo.NewCup(Random.Range(0, 10));
        if (GlobalData.gameType == BattleType.NormalMatch)
        {
            playerData.cup1State = 0;
            playerData.normalMatchCup = cup;
        }
        else
        {
            playerData.cup2State = 0;
            playerData.deathCup = cup;
        }
        Show();
    }

    public override void OnEscape()
    {
        OnBackBtClick(null);
    }

    void OnBackBtClick(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
    }

    void OnNextBtClick(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.ChampionShipInfoWin);
    }

    void OnResetBtClick(GameObject go)
    {
        // Only reveals the reset object; nothing is cleared here.
        gameView.reset.gameObject.SetActiveRecursively(true);
    }
}
