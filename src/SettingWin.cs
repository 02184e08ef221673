/*
 * Each toggle flips a GameSetting flag, passes it to the audio manager and saves at once, so the
 * choice is on disk without waiting for quit.
 */
using UnityEngine;

/// <summary>
/// The settings pop-up: music and sound on or off, kept in GameSetting and saved.
/// </summary>
public class SettingWin : WindowBase
{
    private SettingView settingView;

    protected override void Register()
    {
        settingView = (SettingView)view;
        UIEventListener.Get(settingView.musicBt).onClick += OnMusic;
        UIEventListener.Get(settingView.soundBt).onClick += OnSound;
        UIEventListener.Get(settingView.closeBt).onClick += OnClose;
    }

    void OnMusic(GameObject go)
    {
        GameSetting setting = Singleton<GameDataManager>.Instance.gameSetting;
        setting.isMusicOn = !setting.isMusicOn;
        // Music goes through SetMusic, while sound only sets a flag on the audio manager.
        Singleton<AudioManager>.Instance.SetMusic(setting.isMusicOn);
        // Save writes both the player data and the settings files.
        Singleton<GameDataManager>.Instance.Save();
    }

    void OnSound(GameObject go)
    {
        GameSetting setting = Singleton<GameDataManager>.Instance.gameSetting;
        setting.isSoundOn = !setting.isSoundOn;
        Singleton<AudioManager>.Instance.isSoundOn = setting.isSoundOn;
        Singleton<GameDataManager>.Instance.Save();
    }

    void OnClose(GameObject go)
    {
        Hide();
    }
}

public class SettingView : WindowView
{
    public GameObject musicBt;
    public GameObject soundBt;
    public GameObject closeBt;
}
