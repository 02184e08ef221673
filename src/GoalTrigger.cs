using UnityEngine;

/// <summary>
/// A door's trigger: the ball entering it is a goal against the door's team.
/// </summary>
public class GoalTrigger : MonoBehaviour
{
    public TeamColor doorTeam;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            Goal_Data goal = new Goal_Data();
            goal.door_team = doorTeam;
            goal.ballPos = other.transform.position;
            goal.ball = other.transform;
            GameManager.instance.OnGoal(goal);
        }
    }
}
