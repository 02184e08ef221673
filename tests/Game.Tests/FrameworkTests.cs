using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    static UIManager UI
    {
        get { return Singleton<UIManager>.Instance; }
    }

    [Fact]
    public void WindowRegistryKeepsTheFirstWindowAndRefusesUnknownNames()
    {
        Game.Start();
        WindowBase garage = UI.GetWindowByName(WindowName.GarageWin);
        UI.AddWindow(WindowName.GarageWin, UI.GetWindowByName(WindowName.ShopWin));
        Assert.Same(garage, UI.GetWindowByName(WindowName.GarageWin));
        Assert.Null(UI.GetWindowByName(WindowName.GameWin));
        UI.DeleteWin(WindowName.GarageWin);
        Assert.Null(UI.GetWindowByName(WindowName.GarageWin));
    }

    [Fact]
    public void PopUpSitsAboveItsCallerAndReturnsToIt()
    {
        Game.Start();
        WindowBase main = Game.Current;
        UI.ShowPopWin(WindowName.QuestWin);
        WindowBase quest = Game.Current;
        Assert.Equal(WindowName.QuestWin, quest.winName);
        Assert.Equal(main.view.depth + 10, quest.view.depth);
        Assert.Same(main, quest.callerWin);
        UI.ShowPopWin(WindowName.PlayerInfoWin);
        Assert.Same(quest, Game.Current);
        quest.Hide();
        Assert.Same(main, Game.Current);
        Assert.False(quest.isShowing);
        Assert.Null(quest.callerWin);
    }

    [Fact]
    public void ChangeToNextWinHidesTheCurrentWindowFirst()
    {
        Game.Start();
        WindowBase main = Game.Current;
        UI.ChangeToNextWin(WindowName.LeagueMenuWin);
        Assert.False(main.isShowing);
        Assert.False(main.view.gameObject.activeSelf);
        Assert.Equal(WindowName.LeagueMenuWin, Game.Current.winName);
        Assert.True(Game.Current.view.gameObject.activeSelf);
        Assert.False(UI.IsInMenu());
    }

    [Fact]
    public void SaveAndLoadRoundTripThroughTheSaveFolder()
    {
        Game.Start(p => p.coinNum = 50);
        GameDataManager data = Singleton<GameDataManager>.Instance;
        int coins = 0;
        GameDataManager.onCoinNumChange += n => coins = n;
        data.CoinNum += 25;
        data.GemNum = 7;
        data.playerData.BoughtCar(4);
        data.gameSetting.isMusicOn = false;
        Assert.Equal(75, coins);
        data.Save();
        GameDataManager loaded = new GameObject().AddComponent<GameDataManager>();
        Assert.Equal(75, loaded.CoinNum);
        Assert.Equal(7, loaded.GemNum);
        Assert.True(loaded.playerData.hasBoughtCar[4]);
        Assert.False(loaded.gameSetting.isMusicOn);
    }

    [Fact]
    public void BattlePointsAddTheCarTyreRocketAndOrnamentRows()
    {
        Game.Start();
        CSVData t = CSVData.instance;
        int noOrnament = t.carItemData[2].bp + t.tyreData[3].bp + t.rocketData[4].bp;
        GameDataManager data = Singleton<GameDataManager>.Instance;
        Assert.Equal(noOrnament, data.GetBPValue(2, 4, 5, 0));
        Assert.Equal(noOrnament + t.decorData[6].bp, data.GetBPValue(2, 4, 5, 7));
    }

    [Fact]
    public void CsvReaderMakesOneObjectARowFromTheHeader()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "name,hp,special\n\"A, b\",5,\nC,,x\n");
        CarItemData[] rows = (CarItemData[])CSVReader.GetObects(typeof(CarItemData), path);
        Assert.Equal(2, rows.Length);
        Assert.Equal("A, b", rows[0].name);
        Assert.Equal(5, rows[0].hp);
        Assert.Equal("x", rows[1].special);
        Assert.Empty((CarItemData[])CSVReader.GetObects(typeof(CarItemData), path + ".none"));
    }
}
