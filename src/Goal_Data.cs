/*
 * Plain data holder pairing a team color with a ball transform and a position.
 */
using UnityEngine;

public class Goal_Data
{

    public TeamColor door_team;
    public Vector3 ballPos;
    public Transform ball;
}
