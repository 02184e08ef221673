/*
 * Checks UIManager's window registry and GameDataManager's battle-point sum on a freshly started
 * menu scene.
 */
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
        // Adding the shop window under a name already taken leaves the first window registered.
        UI.AddWindow(WindowName.GarageWin, UI.GetWindowByName(WindowName.ShopWin));
        Assert.Same(garage, UI.GetWindowByName(WindowName.GarageWin));
        Assert.Null(UI.GetWindowByName(WindowName.GameWin));
        UI.DeleteWin(WindowName.GarageWin);
        Assert.Null(UI.GetWindowByName(WindowName.GarageWin));
    }

    [Fact]
    public void BattlePointsAddTheCarTyreRocketAndOrnamentRows()
    {
        Game.Start();
        CSVData t = CSVData.instance;
        // Car 2 reads row 2, but tyre 4, rocket 5 and ornament 7 read rows 3, 4 and 6; ornament 0
        // adds nothing.
        int noOrnament = t.carItemData[2].bp + t.tyreData[3].bp + t.rocketData[4].bp;
        GameDataManager data = Singleton<GameDataManager>.Instance;
        Assert.Equal(noOrnament, data.GetBPValue(2, 4, 5, 0));
        Assert.Equal(noOrnament + t.decorData[6].bp, data.GetBPValue(2, 4, 5, 7));
    }
}
