/*
 * Level list for the chapter in the static chapterIdx: each Show initialises every LevelItem with
 * its overall level index and sets the chapter title. Back or Escape goes to the main window.
 */
using UnityEngine;

public class StoryModeLevelView : WindowView
{
    public GameObject backBt;
    public LevelItem[] levels;
    public UILabel title;
}

public class StoryModeLevelWin : WindowBase
{
    public static int chapterIdx;
    internal StoryModeLevelView gameView;

    protected override void Register()
    {
        gameView = (StoryModeLevelView)view;
        UIEventListener.Get(gameView.backBt).onClick += OnBackBtClick;
    }

    public override void Show()
    {
        base.Show();
        for (int i = 0; i < gameView.levels.Length; i++)
        {
            // Five levels per chapter: chapter 2, item 3 gives level 13.
            gameView.levels[i].Init(chapterIdx * 5 + i);
        }
        gameView.title.text = CSVData.instance.chapterData[chapterIdx].title;
    }

    public override void OnEscape()
    {
        OnBackBtClick(null);
    }

    void OnBackBtClick(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.MainWin);
    }
}
