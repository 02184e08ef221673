/*
 * The match screen's view holds the score labels, the prop button and its sprite. The window
 * refreshes them from the game session and the player's car on show and every frame while it
 * shows. Pressing the prop button makes the player's car use its prop.
 */
using UnityEngine;

public class GameView : WindowView
{
    public UILabel blueScoreLabel;
    public UILabel redScoreLabel;
    public GameObject propBt;
    public UISprite propSprite;
}

/// <summary>
/// The match screen: the scores and the button of the prop the player's car holds.
/// </summary>
public class GameWin : WindowBase
{
    private GameView gameView;

    protected override void Register()
    {
        gameView = (GameView)view;
        UIEventListener.Get(gameView.propBt).onClick += UseProp;
    }

    void UseProp(GameObject go)
    {
        CarBase car = Singleton<CarManager>.Instance.playerCar;
        // With no player car there is no prop to use.
        if (car)
        {
            car.carProps.UseProp();
        }
    }

    public override void Show()
    {
        base.Show();
        // Refreshed on show so the labels are right before the first Update.
        Refresh();
    }

    void Update()
    {
        if (isShowing)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        GameSession session = GameManager.instance.gameSession;
        gameView.blueScoreLabel.text = session.blueScores.ToString();
        gameView.redScoreLabel.text = session.redScores.ToString();
        CarBase car = Singleton<CarManager>.Instance.playerCar;
        // No player car counts as holding no prop, which hides the button.
        PropType prop = car ? car.carProps.prop : PropType.None;
        gameView.propBt.active = prop != PropType.None;
        if (prop != PropType.None)
        {
            // The sprite is only set while a prop is held.
            gameView.propSprite.spriteName = Singleton<PropsSystem>.Instance.GetSpriteName(prop);
        }
    }
}
