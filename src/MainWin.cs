/*
 * Main menu window. On show it loads the player's car into the UI scene, starts it turning and
 * initialises each chapter item. The league button opens the league menu, and the head refreshes
 * when a child window comes back.
 */
using UnityEngine;

public class MainWin : WindowBase
{
    public static bool isFirst;
    private MainView mainView;

    protected override void Register()
    {
        mainView = (MainView)view;
        isShowFeatureView = true;
        UIEventListener.Get(mainView.leagueBt).onClick += OnLeague;
    }

    public override void Show()
    {
        base.Show();
        Singleton<UIScene>.Instance.LoadPlayerCar();
        Singleton<UIScene>.Instance.carRotation.StartRotation();
        for (int i = 0; i < mainView.chapters.Length; i++)
        {
            mainView.chapters[i].Init();
        }
    }

    public override void ChildWinBack(WindowBase child)
    {
        mainView.head.Refresh();
    }

    void OnLeague(GameObject go)
    {
        Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
    }
}

public class MainView : WindowView
{
    public GameObject leagueBt;
    public CommonHead head;
    public ChatperItem[] chapters;
}
