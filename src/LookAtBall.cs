/*
 * Each frame aims at the target, then drops roll and pulls yaw and pitch halfway toward fixed
 * centers.
 */
using UnityEngine;

public class LookAtBall : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        transform.LookAt(target);
        Vector3 angles = transform.eulerAngles;
        angles.z = 0;
        angles.y = Mathf.Clamp(angles.y, 210, 330);
        // Halves the distance from 270, so yaw ends between 240 and 300.
        angles.y = 270 + (angles.y - 270) * 0.5f;
        angles.x = Mathf.Clamp(angles.x * 0.5f, 20, 60);
        angles.x = 40 + (angles.x - 40) * 0.5f;
        transform.eulerAngles = angles;
    }
}
