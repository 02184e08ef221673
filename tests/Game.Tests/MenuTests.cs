/*
 * Covers window stacking and the back key on the menu scene: the sale pop-up opened over the
 * garage, the head bar's pop-ups, and the garage tutorial that blocks leaving.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void BackKeyClosesTheSalePopUpThenTheGarageAndStopsAtTheMenu()
    {
        Game.Start();
        Game.Do("click UIScene/CarRoot");
        Assert.Equal(WindowName.SaleWin, Game.Current.winName);
        Assert.Equal(WindowName.GarageWin, Game.Current.callerWin.winName);
        // A pop-up records the window it opened over and is drawn 10 depth units above it.
        Assert.Equal(Game.Current.callerWin.view.depth + 10, Game.Current.view.depth);
        WindowBase sale = Game.Current;
        Game.Do("key escape");
        Assert.Equal(WindowName.GarageWin, Game.Current.winName);
        Assert.False(Game.Find("UI Root/SaleWin(Clone)").activeSelf);
        Assert.False(sale.isShowing);
        // Closing the pop-up clears its caller link and leaves the garage on top.
        Assert.Null(sale.callerWin);
        // Two more presses close the garage and then leave the main window in place.
        Game.Do("key escape", "key escape");
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
        Assert.True(Game.Current.isShowing);
        // A second car click opens the garage straight away, without the sale pop-up.
        Game.Do("click UIScene/CarRoot");
        Assert.Equal(WindowName.GarageWin, Game.Current.winName);
    }

    [Fact]
    public void HeadBarRefusesASecondPopUpWhileTheShopIsOpen()
    {
        Game.Start();
        // While the shop opened from the coin button is up, the player button does nothing.
        Game.Do("click \"UI Root/MainWin(Clone)/Head/Coin\"", "click \"UI Root/MainWin(Clone)/Head/Player\"");
        Assert.Equal(WindowName.ShopWin, Game.Current.winName);
        Assert.False(Game.Find("UI Root/PlayerInfoWin(Clone)").activeSelf);
        Game.Do("key escape", "click \"UI Root/MainWin(Clone)/Head/Player\"");
        Assert.Equal(WindowName.PlayerInfoWin, Game.Current.winName);
    }

    [Fact]
    public void GarageTutorialIgnoresTheBackKeyUntilItsOrnamentIsBought()
    {
        // Tutorial state 2 starts the run in the garage on tab 3 with escape ignored; buying
        // ornament 1 ends the tutorial and sets the state to 3.
        Game.Start(p => p.tutorialState = 2);
        Assert.Equal(3, GarageWin.currentTab);
        Assert.True(TutorialManager.isInTut);
        Game.Do("key escape", "wait 0.1");
        Assert.Equal(WindowName.GarageWin, Game.Current.winName);
        Assert.False(Game.Find("UI Root/SaleWin(Clone)").activeSelf);
        Game.Do("click \"UI Root/GarageWin(Clone)/Buy\"", "wait 0.1");
        Assert.True(Game.Player.hasBoughtOr[1]);
        Assert.Equal(3, Game.Player.tutorialState);
        Assert.False(TutorialManager.isInTut);
        Game.Do("key escape");
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
    }
}
