/*
 * Tracks a match car's team, slot and alive state. Crash hides the body, plays an explosion and
 * starts a timed revive at a random position for the team. Respawn brings the car back at a given
 * spot.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A match car: its team, whether it is the player's, and its crash and comeback.
/// </summary>
public class CarBase : MonoBehaviour
{
    public TeamColor teamColor;
    public bool isDead;
    public bool isPlayerCar;
    public int carIdx;
    public CarProps carProps;
    public GameObject body;
    public float reviveTime = 3;

    void Awake()
    {
        carProps = GetComponent<CarProps>();
    }

    public void Crash()
    {
        // The isDead check makes repeated crashes do nothing.
        if (isDead)
        {
            return;
        }
        isDead = true;
        rigidbody.velocity = Vector3.zero;
        body.active = false;
        PoolManager.Pools["Particle"].Spawn("baoza", transform.position);
        Singleton<AudioManager>.Instance.CarExplosion();
        StartCoroutine(Revive());
    }

    IEnumerator Revive()
    {
        yield return Yielder.GetWaitForSeconds(reviveTime);
        Respawn(Singleton<CarManager>.Instance.pitch.GetRandomPos(teamColor));
    }

    public void Respawn(Vector3 pos)
    {
        // Stopping coroutines cancels a pending Revive, so a car put back by ResetCars is not
        // moved again later.
        StopAllCoroutines();
        isDead = false;
        body.active = true;
        transform.position = pos;
        rigidbody.velocity = Vector3.zero;
    }
}
