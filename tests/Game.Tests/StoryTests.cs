/*
 * Walks the story screens: the achievement list opened from the head bar, the chapter cards, a
 * chapter's level list, the level info window and the match a level starts. Each test seeds player
 * data through Game.Start, clicks or calls into the UI with Game.Do, then reads labels, sprites
 * and GlobalData.
 */
using UnityEngine;
using Xunit;

public class StoryTests
{
    [Theory]
    [InlineData(2, 0f)]
    [InlineData(5, -540f)]
    public void AchievementsListAllAndCentreOnTheFirstFinishedPastTheFourth(int finished, float x)
    {
        Game.Start(p =>
        {
            // Progress 5000 on achievement 1 shows as 1000/1000, and 150 on achievement 20 as
            // 100/100, so labels cap progress at the goal.
            p.achievementProgress[1] = 5000;
            p.achievementLevel[1] = 3;
            p.achievementProgress[finished] = 9;
            p.achievementProgress[20] = 150;
            p.achievementLevel[20] = 1;
        });
        Game.Do("click \"UI Root/MainWin(Clone)/Head/Cup\"", "wait 1");
        AchievementView view = (AchievementView)Game.Current.view;
        Assert.Equal(21, view.achievementItem.Length);
        Assert.Equal("Gem Merchant", view.achievementItem[1].title.text);
        Assert.Equal("1000/1000", view.achievementItem[1].progressLabel.text);
        Assert.Equal("Use boost 100 times", view.achievementItem[20].typeLabel.text);
        Assert.Equal("100/100", view.achievementItem[20].progressLabel.text);
        Assert.Equal("x1000", view.achievementItem[20].rewardLabel.text);
        Assert.Equal("luoshi", view.achievementItem[20].rewardSprite.spriteName);
        Assert.Equal(x, Game.Find("UI Root/AchievementWin(Clone)/Scroll").transform.localPosition.x, 1);
        Game.Do("click \"UI Root/AchievementWin(Clone)/Close\"");
        Assert.Equal(WindowName.MainWin, Game.Current.winName);
    }

    [Fact]
    public void ChapterOpensItsLevelsAndALevelStartsItsMatch()
    {
        Game.Start(p =>
        {
            p.currentChapter = 1;
            p.chapterStar = new[] { 15, 4, 0 };
            p.currentLevel = 6;
            p.levelStar[5] = 5;
        });
        const string main = "UI Root/MainWin(Clone)/Chapters/", levels = "UI Root/StoryModeLevelWin(Clone)/Levels/";
        Game.Do("call \"" + main + "1\" ChatperItem.Init");
        // Chapter 0 shows Complete and hides its star bar, chapter 1 is unmasked with 26%, and
        // chapter 2 stays masked.
        Assert.True(Game.Get<UILabel>(main + "0/Complete").enabled);
        Assert.False(Game.Find(main + "0/Bottom/Star").activeSelf);
        Assert.Equal("26%", Game.Text(main + "1/Bottom/Star/Percent"));
        Assert.False(Game.Get<UISprite>(main + "1/Mask").enabled);
        Assert.True(Game.Get<UISprite>(main + "2/Mask").enabled);
        Game.Do("click \"" + main + "1\"");
        Assert.Equal("CALM TNT DOWN", Game.Text("UI Root/StoryModeLevelWin(Clone)/Title"));
        Assert.Equal("关卡 6", Game.Text(levels + "0/Title"));
        Assert.True(Game.Find(levels + "0/Star/2").activeSelf);
        Assert.False(Game.Find(levels + "0/Star/1").activeSelf);
        Assert.Equal("DaTaoSha", Game.Get<UISprite>(levels + "4/Icon").spriteName);
        Assert.True(Game.Get<UISprite>(levels + "2/Mask").enabled);
        // A masked level item does not accept the click.
        Assert.False(UICamera.Click(Game.Find(levels + "2")));
        // Clicking item 1 sets GlobalData.level to 6, while its info title reads 7.
        Game.Do("click \"" + levels + "1\"");
        Assert.Equal(6, GlobalData.level);
        Assert.Equal("关卡 7", Game.Text("UI Root/StoryModeInfoWin(Clone)/Title"));
        Assert.Equal("SheMen", Game.Get<UISprite>("UI Root/StoryModeInfoWin(Clone)/Type").spriteName);
        // Starting this level loads scene 2 on pitch 3 as a normal match.
        Game.Do("click \"UI Root/StoryModeInfoWin(Clone)/Start\"", "wait 0.2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(3, GlobalData.PitchIdx);
        Assert.Equal(BattleType.NormalMatch, GlobalData.gameType);
    }

    [Fact]
    public void BattleRoyaleLevelStartsABattleRoyaleOnItsPitch()
    {
        // With currentLevel 4, chapter 0's item 4 starts a battle royale on pitch 4.
        Game.Start(p => p.currentLevel = 4);
        Game.Do("click \"UI Root/MainWin(Clone)/Chapters/0\"", "click \"UI Root/StoryModeLevelWin(Clone)/Levels/4\"",
            "click \"UI Root/StoryModeInfoWin(Clone)/Start\"", "wait 0.2");
        Assert.Equal(BattleType.BattleRoyale, GlobalData.gameType);
        Assert.Equal(4, GlobalData.PitchIdx);
    }
}
