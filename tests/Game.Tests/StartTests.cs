/*
 * Checks where Game.Start lands: tutorial state 0 goes to scene 2 in the tutorial match, while a
 * finished tutorial stays in scene 0 on MainWin with the chosen car, input on and music playing.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerGoesThroughLoadingIntoTheTutorialMatch()
    {
        Game.Start(p => p.tutorialState = 0);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(TutorialManager.isInTut);
        Assert.Equal(0, GlobalData.level);
        Assert.NotNull(Game.Find("Pitch"));
    }

    [Fact]
    public void FinishedTutorialShowsMainWinWithThePlayersCarAndEnablesInput()
    {
        Game.Start(p => p.carID = 2);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
        Assert.Equal(2, Singleton<UIScene>.Instance.currentCarID);
        Assert.True(Game.Get<UICamera>("Camera").enabled);
        Assert.True(Singleton<AudioManager>.Instance.musicSource.isPlaying);
    }
}
