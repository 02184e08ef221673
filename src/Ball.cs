/*
 * Moves the match ball: explosions push it away, the claw throws it, and a reset returns it to
 * where it stood at Start.
 */
using UnityEngine;

/// <summary>
/// The match ball: pushed by explosions, thrown by the claw.
/// </summary>
public class Ball : MonoBehaviour
{
    public float explosionForce = 15;
    public float throwSpeed = 30;
    Vector3 centre;

    void Start()
    {
        centre = transform.position;
    }

    public void HitByExplosion(Vector3 pos)
    {
        Vector3 dir = transform.position - pos;
        dir.y = 0;
        // An explosion at the ball's own spot falls back to forward. y is set after normalising,
        // so (3,0,4) becomes (0.6,0.5,0.8).
        dir = dir.sqrMagnitude > 0.0001f ? dir.normalized : Vector3.forward;
        dir.y = 0.5f;
        rigidbody.AddForce(dir * explosionForce, ForceMode.VelocityChange);
    }

    public void OnClaw(GameObject owner)
    {
        rigidbody.velocity = owner.transform.forward * throwSpeed + Vector3.up * 5;
    }

    public void ResetBall()
    {
        transform.position = centre;
        rigidbody.velocity = Vector3.zero;
    }
}
