/*
 * Walks the league cups from the main menu through the bracket window and the pre-match info
 * window, checking what each shows for a given cup state in the save. The Cup and Info prefixes
 * hold a click command up to the window path, and each use adds the button path and the closing
 * quote. Bracket looks the view up again on every read, so it follows whichever window instance is
 * current.
 */
using UnityEngine;
using Xunit;

public class ChampionshipTests
{
    const string Cup = "click \"UI Root/ChampionShipWin(Clone)/";
    const string Info = "click \"UI Root/ChampionShipInfoWin(Clone)/";

    static ChampionShipView Bracket
    {
        get { return Game.Get<ChampionShipView>("UI Root/ChampionShipWin(Clone)"); }
    }

    static void OpenCup(string cup)
    {
        // Opens the cup through the menu buttons as a player does; cup is the button name under
        // LeagueMenuWin, Normal or Death.
        Game.Do("click \"UI Root/MainWin(Clone)/League\"", "click \"UI Root/LeagueMenuWin(Clone)/" + cup + "\"");
    }

    [Fact]
    public void BracketShowsTheCupAndResetAsksBeforeANewCup()
    {
        Game.Start(p => p.cup1State = 2);
        OpenCup("Normal");
        Assert.Equal(WindowName.ChampionShipWin, Game.Current.winName);
        Assert.Equal("Regular Match", Bracket.title.text);
        Assert.Equal("革命者", Bracket.teams[0].name.text);
        Assert.Equal("m1", Bracket.teams[0].logo.spriteName);
        Assert.Equal("疯狗战队", Bracket.teams[3].name.text);
        Assert.Equal("VS", Bracket.scoresLable[3].text);
        Assert.True(Bracket.teams[7].logo.enabled);
        Assert.False(Bracket.teams[8].logo.enabled);
        MatchInfo[] cup = Game.Player.normalMatchCup;
        // Answering No keeps the very same match array, while Yes replaces it and sets the cup
        // state back to 0; the Reset button is hidden either way.
        Game.Do(Cup + "Reset\"", Cup + "Dialog/No\"");
        Assert.False(Bracket.reset.gameObject.activeSelf);
        Assert.Same(cup, Game.Player.normalMatchCup);
        Game.Do(Cup + "Reset\"", Cup + "Dialog/Yes\"");
        Assert.False(Bracket.reset.gameObject.activeSelf);
        Assert.NotSame(cup, Game.Player.normalMatchCup);
        Assert.Equal(0, Game.Player.cup1State);
        // The last two arguments come back as labels with an x prefix: 40 gives x40 and 300 gives
        // x300.
        Game.Do("call \"UI Root/ChampionShipWin(Clone)/Reward\" ChampionReward.ShowRankReward 2 40 300");
        Assert.Equal("jiangbei3", Bracket.reward.rewardCup.spriteName);
        Assert.Equal("x40", Bracket.reward.expLabel.text);
        Assert.Equal("x300", Bracket.reward.screwsLabel.text);
        Game.Do(Cup + "Reward/Bg\"");
        Assert.False(Bracket.reward.gameObject.activeSelf);
        Game.Do(Cup + "Next\"");
        Assert.Equal(WindowName.ChampionShipInfoWin, Game.Current.winName);
    }

    [Fact]
    public void BracketShowsPlayedScoresAndTheTeamsOfTheRoundsReached()
    {
        Game.Start(p =>
        {
            p.cup2State = 3;
            p.deathCup[1].score1 = 3;
            p.deathCup[1].score2 = 1;
        });
        OpenCup("Death");
        Assert.Equal("Battle Royale Match", Bracket.title.text);
        // The scores set for match 1 fill label slots 2 and 3.
        Assert.Equal("3", Bracket.scoresLable[2].text);
        Assert.Equal("1", Bracket.scoresLable[3].text);
        // The expected name is worked out as (3 + 7) % 10 + 1 = 11.
        Assert.Equal(((3 + 7) % 10 + 1).ToString(), Bracket.teams[2].logo.spriteName);
        Assert.True(Bracket.lineSprites[1].enabled);
        Assert.False(Bracket.lineSprites[2].enabled);
        Assert.Equal("m1", Bracket.teams[8].logo.spriteName);
        // The semi-final opponent is a team of the first round.
        Assert.Equal(Bracket.teams[3].logo.spriteName, Bracket.teams[9].logo.spriteName);
        Assert.True(Bracket.teams[11].logo.enabled);
        Assert.False(Bracket.teams[12].name.enabled);
    }

    [Fact]
    public void InfoPopUpsChangeWeaponAndBoostThenNextLoadsTheMatch()
    {
        Game.Start(p =>
        {
            p.gemNum = 3;
            p.myTeamIdx = 1;
            p.hasBoughtWeapon[3] = true;
        });
        OpenCup("Normal");
        Game.Do(Cup + "Next\"");
        // The view is read once and kept, so the later checks see it change while pop-ups are open
        // over it.
        ChampionShipInfoView info = (ChampionShipInfoView)Game.Current.view;
        Assert.Equal("m2", info.myLogo.spriteName);
        Assert.Equal("Regular Match", info.ruleTxt.text);
        Assert.Equal("huojian_anniu", info.prop.spriteName);
        Assert.Equal("jiahao", info.boostSprite.spriteName);
        // Weapon 5 is not owned, so clicking it leaves SelectWeapon open; weapon 3, marked bought
        // in the save, is taken and changes the prop icon.
        Game.Do(Info + "Weapon\"", "click \"UI Root/SelectWeapon(Clone)/W/5\"");
        Assert.Equal(WindowName.SelectWeapon, Game.Current.winName);
        Game.Do("click \"UI Root/SelectWeapon(Clone)/W/3\"");
        Assert.Equal("dingci_anniu", info.prop.spriteName);
        // With only 3 gems, boost 4 sends the player to the shop on its Gem tab; after closing it,
        // boost 1 is paid in coins, leaving 500.
        Game.Do(Info + "Boost\"", "click \"UI Root/SelectItem(Clone)/B/4\"");
        Assert.Equal(WindowName.ShopWin, Game.Current.winName);
        Assert.True(Game.Find("UI Root/ShopWin(Clone)/Gem").activeSelf);
        Game.Do("click \"UI Root/ShopWin(Clone)/Close\"", "click \"UI Root/SelectItem(Clone)/B/1\"");
        Assert.Equal(500, Game.Player.coinNum);
        Assert.Equal("boost02", info.boostSprite.spriteName);
        Assert.Equal(WindowName.ChampionShipInfoWin, Game.Current.winName);
        Game.Do(Info + "Back\"");
        Assert.Equal(WindowName.ChampionShipWin, Game.Current.winName);
        // Next on the bracket and then on the info window loads scene 2 after a 0.2 s wait, with
        // weapon 3 kept in the save.
        Game.Do(Cup + "Next\"", Info + "Next\"", "wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(3, Game.Player.weaponID);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(5, 4)]
    [InlineData(6, 6)]
    public void InfoShowsTheOpponentOfTheRoundReached(int state, int match)
    {
        Game.Start(p => p.cup1State = state);
        OpenCup("Normal");
        Game.Do(Cup + "Next\"");
        // The opponent logo's name is the opponent's team index plus one; the cases pair cup
        // states 2, 5 and 6 with matches 0, 4 and 6.
        int team = Game.Player.normalMatchCup[match].teamIdx2;
        Assert.Equal((team + 1).ToString(), ((ChampionShipInfoView)Game.Current.view).opLogo.spriteName);
    }
}
