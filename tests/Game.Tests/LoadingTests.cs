/*
 * Checks scene loading between menu and match, the game tables, the player info pop-up, and how
 * panels and league cups scale. The loading test steps the engine one frame at a time so it can
 * see the save written between the two scene changes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingSavesThenGoesToTheMatchAndBack()
    {
        Game.Start();
        Singleton<GameDataManager>.Instance.CoinNum = 77;
        Game.Do("call - Loading.LoadToGame");
        // LoadToGame first loads scene 1; the first Step writes the save with the 77 coins and the
        // second moves on to scene 2.
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Loading.IsUIScene());
        EngineHost.Step();
        Assert.Contains("\"coinNum\":77", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerData.json")));
        EngineHost.Step();
        Assert.Equal(2, Application.loadedLevel);
        Game.Do("call - Loading.LoadToUI", "wait 0.2");
        Assert.True(Loading.IsUIScene());
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
        Assert.Equal(77, Game.Player.coinNum);
    }

    [Fact]
    public void TablesLoadAndPlayerLevelStopsAtRow24()
    {
        Game.Start();
        CSVData t = CSVData.instance;
        Assert.Same(t.playerLevelData[3], t.GetPlayerLevelData(3));
        Assert.Same(t.playerLevelData[24], t.GetPlayerLevelData(24));
        // Levels past 24 return row 24, so 40 gives the same object.
        Assert.Same(t.playerLevelData[24], t.GetPlayerLevelData(40));
    }

    [Fact]
    public void PlayerInfoShowsTheTeamLogoAndNameOfItsIndex()
    {
        Game.Start(p => p.myTeamIdx = 2);
        Game.Do("click \"UI Root/MainWin(Clone)/Head/Player\"");
        Assert.Equal("m3", Game.Get<UISprite>("UI Root/PlayerInfoWin(Clone)/Logo").spriteName);
        Assert.Equal("Captain", Game.Text("UI Root/PlayerInfoWin(Clone)/Name"));
    }

    [Fact]
    public void PanelScaleFollowsTheScreenAspect()
    {
        Screen.width = 1600;
        Screen.height = 800;
        Game.Start();
        // The screen size is changed back after Start, and the scale read afterwards is still 1.2,
        // the value expected for the 1600 × 800 screen used at start.
        Screen.width = 1280;
        Screen.height = 720;
        Vector3 scale = Game.Find("UI Root/MainWin(Clone)/Bg").transform.localScale;
        Assert.Equal(1.2f, scale.x, 3);
        Assert.Equal(1.2f, scale.z, 3);
    }

    [Fact]
    public void LeagueMenuGrowsItsCupsOnShowAndShrinksThemOnHide()
    {
        Game.Start(p => p.cup2State = 6);
        WindowBase main = Game.Current;
        Game.Do("click \"UI Root/MainWin(Clone)/League\"", "wait 0.5");
        // After 0.5 s the main window is hidden both as a window and as a GameObject, and IsInMenu
        // is false.
        Assert.False(main.isShowing || main.view.gameObject.activeSelf);
        Assert.False(Singleton<UIManager>.Instance.IsInMenu());
        Transform cup = Game.Find("UI Root/LeagueMenuWin(Clone)/Death").transform;
        Assert.Equal(1f, cup.localScale.x, 3);
        // Cup state 6 shows the Death cup as 3/3; the Normal cup, left unset, shows 1/3.
        Assert.Equal("3/3", Game.Text("UI Root/LeagueMenuWin(Clone)/Death/Num"));
        Assert.Equal("1/3", Game.Text("UI Root/LeagueMenuWin(Clone)/Normal/Num"));
        // Escape shrinks the cups to 0.8 and returns to the main window.
        Game.Do("key escape");
        Assert.Equal(0.8f, cup.localScale.x, 3);
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
    }
}
