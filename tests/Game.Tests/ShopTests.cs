/*
 * Drives the main menu with scripted clicks and key presses, then checks currency, the quest
 * badge, video-ad rewards, daily rewards, and how sound and music follow their settings. Setting
 * reads the live GameSetting held by GameDataManager. SavedSetting reads GameSetting.json under
 * persistentDataPath, so a test can compare the in-memory value with what was written out.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Each prefix opens a quoted path and each use closes the quote, because these UI paths
    /// contain a space.
    /// </summary>
    const string M = "\"UI Root/MainWin(Clone)/";
    const string S = "\"UI Root/ShopWin(Clone)/";

    static bool On(string path)
    {
        return Game.Find(path).activeSelf;
    }

    static GameSetting Setting
    {
        get { return Singleton<GameDataManager>.Instance.gameSetting; }
    }

    static string SavedSetting
    {
        get { return File.ReadAllText(Path.Combine(Application.persistentDataPath, "GameSetting.json")); }
    }

    [Fact]
    public void HeadBarOpensTheShopOnItsTabAndFollowsTheCoins()
    {
        Game.Start();
        Game.Do("click " + M + "Head/Gem\"");
        Assert.Equal(WindowName.ShopWin, Game.Current.winName);
        Assert.True(On("UI Root/ShopWin(Clone)/Gem") && !On("UI Root/ShopWin(Clone)/Coin"));
        Game.Do("click " + S + "Gem/1\"");
        Assert.Equal(10, Game.Player.gemNum);
        Game.Do("click " + S + "Close\"", "click " + M + "Head/Coin\"");
        Assert.True(On("UI Root/ShopWin(Clone)/Coin"));
        // Changing CoinNum updates the open head label, so the starting 1000 coins plus 5 reads
        // 1005.
        Singleton<GameDataManager>.Instance.CoinNum += 5;
        Assert.Equal("1005", Game.Text("UI Root/MainWin(Clone)/Head/Coin/Num"));
    }

    [Fact]
    public void QuestBadgeShowsAReachedUnclaimedQuest()
    {
        // Progress 15 on weekly quest 0 shows the badge. The badge hides while QuestWin is open
        // and returns after escape, and a restart with the quest claimed shows no badge.
        Game.Start(p => p.weeklyQuestProgress[0] = 15);
        UISprite badge = Game.Get<UISprite>("UI Root/MainWin(Clone)/Head/Quest/New");
        Assert.True(badge.enabled);
        Game.Do("click " + M + "Head/Quest\"");
        Assert.Equal(WindowName.QuestWin, Game.Current.winName);
        Assert.False(badge.enabled);
        Game.Do("key escape");
        Assert.True(badge.enabled);
        Game.Start(p => { p.weeklyQuestProgress[0] = 15; p.weeklyQuestClaimed[0] = true; });
        Assert.False(Game.Get<UISprite>("UI Root/MainWin(Clone)/Head/Quest/New").enabled);
    }

    [Fact]
    public void VideoAdInTheCoinShopGives200CoinsAndElsewhereGems()
    {
        Game.Start();
        Game.Do("click " + M + "Head/Coin\"", "click " + S + "Coin/Video\"");
        // A coin-shop video raises coins from 1000 to 1200 and records one watch dated today,
        // while the gem-shop video adds 2 gems instead.
        Assert.Equal(1200, Game.Player.coinNum);
        Assert.True(On("UI Root/VideoAds/VideoReward"));
        Assert.Equal("+200", Game.Text("UI Root/VideoAds/VideoReward/Num"));
        Assert.Equal("luoshi", Game.Get<UISprite>("UI Root/VideoAds/VideoReward/Icon").spriteName);
        Assert.Equal(1, Setting.watchVideoCntToday);
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(Setting.lastWatchVideoAdsTime).Date);
        Game.Do("click \"UI Root/VideoAds/VideoReward/Bg\"");
        Assert.False(On("UI Root/VideoAds/VideoReward"));
        Game.Do("key escape", "click " + M + "Head/Gem\"", "click " + S + "Gem/Video\"");
        Assert.Equal(12, Game.Player.gemNum);
        Assert.Equal("+2", Game.Text("UI Root/VideoAds/VideoReward/Num"));
    }

    [Fact]
    public void VideoAdCountStartsAgainOnANewDay()
    {
        // The second argument to Game.Start edits GameSetting. A last watch two days old resets
        // the count of 5 to 0, while one stamped now keeps it.
        Game.Start(null, s => { s.lastWatchVideoAdsTime = DateTime.Now.AddDays(-2).ToString("G"); s.watchVideoCntToday = 5; });
        Assert.Equal(0, Setting.watchVideoCntToday);
        Game.Start(null, s => { s.lastWatchVideoAdsTime = DateTime.Now.ToString("G"); s.watchVideoCntToday = 5; });
        Assert.Equal(5, Setting.watchVideoCntToday);
    }

    [Fact]
    public void DailyRewardShowsTheWeeksAmountsAndClaimGrantsThem()
    {
        Game.Start();
        string d = "call " + M + "Daily/2\" DailyItem.";
        Game.Do(d + "SetState 2 false false");
        Assert.Equal("x2", Game.Text("UI Root/MainWin(Clone)/Daily/2/Reward/Wheel"));
        Assert.Equal("x1000", Game.Text("UI Root/MainWin(Clone)/Daily/2/Reward/Num"));
        Game.Do(d + "Claim");
        // Claiming day 2, shown as x1000 coins and x2 wheel coins, takes coins from 1000 to 2000
        // and wheelCoin to 2.
        Assert.Equal(2000, Game.Player.coinNum);
        Assert.Equal(2, Game.Player.wheelCoin);
        // The claims made with the last SetState argument true unlock hasBoughtOr[3] and
        // hasBoughtCar[2].
        Game.Do(d + "SetState 2 false true", d + "Claim", d + "SetState 7 false true", d + "Claim");
        Assert.True(Game.Player.hasBoughtOr[3] && Game.Player.hasBoughtCar[2]);
        // With the second argument true, the item shows Claimed in place of its reward and uses
        // the day2 sprite.
        Game.Do(d + "SetState 2 true true");
        Assert.True(On("UI Root/MainWin(Clone)/Daily/2/Claimed") && !On("UI Root/MainWin(Clone)/Daily/2/Reward"));
        Assert.Equal("day2", Game.Get<UISprite>("UI Root/MainWin(Clone)/Daily/2").spriteName);
    }

    [Fact]
    public void EffectsPlayOnlyWithSoundOnAndNeverDuringAReplay()
    {
        Game.Start();
        AudioManager a = Singleton<AudioManager>.Instance;
        Game.Do("click UIScene/CarRoot");
        Assert.Equal("UI_switch", a.sound.clip.name);
        a.InitGameAudio();
        // While isReplay is set, HitBall leaves the previous clip in place, and once it is cleared
        // HitBall plays gameplay_hitball_2.
        Singleton<Replay>.Instance.isReplay = true;
        a.HitBall();
        Assert.Equal("UI_switch", a.sound.clip.name);
        Singleton<Replay>.Instance.isReplay = false;
        a.HitBall();
        Assert.Equal("gameplay_hitball_2", a.sound.clip.name);
        // Turning sound off stops PlayCountDown from changing the clip and writes isSoundOn false
        // to the file.
        Game.Do("key escape", "click \"UI Root/GarageWin(Clone)/Head/Setting\"", "click \"UI Root/SettingWin(Clone)/Sound\"");
        a.PlayCountDown();
        Assert.Equal("gameplay_hitball_2", a.sound.clip.name);
        Assert.Contains("\"isSoundOn\":false", SavedSetting);
    }

    [Fact]
    public void MusicFollowsItsSettingAndLowQualityLoadsNoClips()
    {
        // Music off and Low quality are both applied inside the settings callback.
        Game.Start(null, s => { s.isMusicOn = false; QualityManager.CurrentQuality = Quality.Low; });
        AudioManager a = Singleton<AudioManager>.Instance;
        Assert.False(a.musicSource.isPlaying || On("AudioManager/Music"));
        // Switching music on and calling PlayBGM 1 plays bgm1, activates the Music object and
        // saves isMusicOn true.
        Game.Do("click " + M + "Head/Setting\"", "click \"UI Root/SettingWin(Clone)/Music\"", "call AudioManager AudioManager.PlayBGM 1");
        Assert.True(a.musicSource.isPlaying && On("AudioManager/Music"));
        Assert.Contains("\"isMusicOn\":true", SavedSetting);
        Assert.Equal("bgm1", a.musicSource.clip.name);
        Game.Do("click \"UI Root/SettingWin(Clone)/Close\"", "click UIScene/CarRoot");
        Assert.False(On("UI Root/SettingWin(Clone)"));
        // Under Low quality the click leaves the sound clip null, and LoadSfx returns null.
        Assert.Null(a.sound.clip);
        Assert.Null(a.LoadSfx("Audio/UI_tag"));
    }
}
