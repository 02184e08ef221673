/*
 * Mission briefing for the level in GlobalData.level: Show fills the title, type icon and three
 * mission lines from the CSV tables. Start copies that level's pitch and game type into GlobalData
 * and loads the game, and back or Escape returns to the level list.
 */
using UnityEngine;

public class StoryModeInfoView : WindowView
{
    public GameObject backBt;
    public GameObject startBt;
    public UILabel title;
    public UILabel missionTxt;
    public UISprite typeSprite;
}

public class StoryModeInfoWin : WindowBase
{
    internal StoryModeInfoView gameView;

    public static void SetLevelGloablData(LevelData data)
    {
        GlobalData.PitchIdx = data.pitch;
        // Level type 1 classic, 2 shoot-out, 3 battle royale.
        GlobalData.gameType = data.type == 3 ? BattleType.BattleRoyale : BattleType.NormalMatch;
    }

    protected override void Register()
    {
        gameView = (StoryModeInfoView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBackBtClick;
        UIEventListener.Get(gameView.startBt).onClick += OnStartBtClick;
    }

    public override void Show()
    {
        base.Show();
        LevelData data = CSVData.instance.levelData[GlobalData.level];
        // level is zero-based, so level 0 is titled 1.
        gameView.title.text = "关卡 " + (GlobalData.level + 1);
        // type runs from 1, so type 1 takes typeSpriteName[0].
        gameView.typeSprite.spriteName = LevelItem.typeSpriteName[data.type - 1];
        // The first line is always mission row 0 with value 0.
        gameView.missionTxt.text = Mission(0, 0) + "\n" + Mission(data.mission2, data.v2) + "\n" + Mission(data.mission3, data.v3);
    }

    string Mission(int idx, int value)
    {
        return string.Format(CSVData.instance.levelMissionData[idx].mission, value);
    }

    public override void OnEscape()
    {
        OnBackBtClick(null);
    }

    void OnBackBtClick(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.StoryModeLevelWin);
    }

    void OnStartBtClick(GameObject go)
    {
        SetLevelGloablData(CSVData.instance.levelData[GlobalData.level]);
        Loading.LoadToGame();
    }
}
