using UnityEngine;

/// <summary>
/// The match: its score and the start of the second half.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public GameSession gameSession = new GameSession();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Singleton<AudioManager>.Instance.InitGameAudio();
        Singleton<UIManager>.Instance.ShowWin(WindowName.GameWin);
    }

    /// <summary>
    /// A goal counts for the team the door is not, plays the goal sound, and the ball goes back to the centre.
    /// </summary>
    public void OnGoal(Goal_Data goal)
    {
        if (goal.door_team == TeamColor.Blue)
        {
            gameSession.redScores++;
        }
        else
        {
            gameSession.blueScores++;
        }
        Singleton<AudioManager>.Instance.BallExplosion();
        goal.ball.GetComponent<Ball>().ResetBall();
    }

    /// <summary>
    /// Second half: every car to its next kick-off slot and the ball to the centre.
    /// </summary>
    public void EndHalfTime()
    {
        CarManager carManager = Singleton<CarManager>.Instance;
        carManager.pitch.ResetInitPos();
        carManager.ResetCars();
        Ball ball = FindObjectOfType(typeof(Ball)) as Ball;
        if (ball)
        {
            ball.ResetBall();
        }
    }
}
