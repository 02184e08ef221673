/*
 * Runs a car's single held prop. OnGetProp replaces it, and UseProp spends it, either by placing a
 * pooled object from PropsSystem in front of the car or by starting a timed Hold. Hold parents any
 * effect object to the car and marks Shield or Spike as the running effect. It undoes these when
 * the prop's time runs out. Area props freeze or attack enemy cars through their own CarProps.
 * OnPropAttack decides whether an attack crashes the car, is absorbed or is turned back.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The prop a car holds, its use, and the effects running on the car.
/// </summary>
public class CarProps : MonoBehaviour
{
    public PropType prop = PropType.None;
    // The running shield-like effect (Shield, Spike) or None.
    public PropType effect = PropType.None;
    public float areaRadius = 12;
    CarBase car;
    int frozen;
    RigidbodyConstraints unfrozen;

    void Awake()
    {
        car = GetComponent<CarBase>();
    }

    /// <summary>
    /// A new pickup replaces any unused prop.
    /// </summary>
    public void OnGetProp(PropType type)
    {
        prop = type;
    }

    public void UseProp()
    {
        if (prop == PropType.None || car.isDead)
        {
            return;
        }
        PropType type = prop;
        // The slot is cleared before use, so each prop works once.
        prop = PropType.None;
        PropsSystem ps = Singleton<PropsSystem>.Instance;
        CarManager cm = Singleton<CarManager>.Instance;
        float time = PropsSystem.GetPropTime(type, 0);
        Singleton<AudioManager>.Instance.PlayPropSfx(type);
        switch (type)
        {
            case PropType.Missile:
                Launch(ps.GetMissile(), 3).GetComponent<SimpleMissile>().Init(gameObject);
                break;
            case PropType.SeekMissile:
                GameObject seeker = Launch(ps.GetSeekMissile(), 3);
                // It climbs first, so it leaves nose up.
                seeker.transform.Rotate(new Vector3(-60, 0, 0));
                seeker.GetComponent<SeekMissile>().Init(gameObject, cm.GetNearestEnemy(car));
                break;
            case PropType.Claw:
                Launch(ps.GetClaw(), 3).GetComponent<Claw>().Init(gameObject);
                break;
            case PropType.Mine:
                GameObject mine = Launch(ps.GetMine(), 0);
                // Mine.Move steps in the mine's own axes toward a world target.
                mine.transform.rotation = Quaternion.identity;
                mine.GetComponent<Mine>().Init(gameObject);
                break;
            case PropType.SolidDoor:
                // A per-team counter lets overlapping uses share the door. Only the first use
                // turns it solid, and in Hold only the last to expire turns it back.
                if (cm.doorGates[(int)car.teamColor]++ == 0)
                {
                    cm.pitch.ChangeDoorToSolid(car.teamColor);
                }
                StartCoroutine(Hold(type, null, time));
                break;
            case PropType.Shield:
                StartCoroutine(Hold(type, ps.GetShield(), time));
                break;
            case PropType.Spike:
                StartCoroutine(Hold(type, ps.GetSpike(), time));
                break;
            // Ice, Wave, TimeStop and every other type land here. Ice and Wave get an effect
            // object. Enemy cars are hit within areaRadius, or anywhere for TimeStop.
            default:
                GameObject fx = null;
                if (type == PropType.Ice)
                {
                    fx = ps.GetIce();
                }
                else if (type == PropType.Wave)
                {
                    fx = ps.GetWave();
                }
                StartCoroutine(Hold(type, fx, time));
                foreach (CarBase other in cm.cars)
                {
                    if (other.teamColor != car.teamColor && (type == PropType.TimeStop || (other.transform.position - transform.position).magnitude < areaRadius))
                    {
                        if (type == PropType.Wave)
                        {
                            // Wave passes this car as the owner, so an enemy with spikes crashes
                            // this car instead.
                            other.carProps.OnPropAttack(type, gameObject);
                        }
                        else
                        {
                            // The freeze runs on the victim's component, so the counter and saved
                            // constraints it uses are the victim's.
                            other.carProps.StartCoroutine(other.carProps.Freeze(time));
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Places the object ahead units in front of the car and one unit up, facing the car's way.
    /// </summary>
    GameObject Launch(GameObject go, float ahead)
    {
        go.transform.position = transform.position + transform.forward * ahead + Vector3.up;
        go.transform.rotation = transform.rotation;
        return go;
    }

    IEnumerator Hold(PropType type, GameObject fx, float time)
    {
        if (type == PropType.Shield || type == PropType.Spike)
        {
            effect = type;
        }
        if (fx)
        {
            fx.transform.parent = transform;
            fx.transform.localPosition = Vector3.zero;
        }
        yield return new WaitForSeconds(time);
        // Only clears the effect this Hold set, so a different effect started meanwhile survives
        // this one's expiry.
        if (effect == type)
        {
            effect = PropType.None;
        }
        if (fx)
        {
            Singleton<PropsSystem>.Instance.DestoryProp(fx);
        }
        if (type == PropType.SolidDoor)
        {
            CarManager cm = Singleton<CarManager>.Instance;
            if (--cm.doorGates[(int)car.teamColor] == 0)
            {
                cm.pitch.ChangeDoorToNormal(car.teamColor);
            }
        }
    }

    /// <summary>
    /// Holds the car still for the time (Ice, TimeStop).
    /// </summary>
    public IEnumerator Freeze(float time)
    {
        // Nested freezes share one counter. With Ice for 3 s at t=0 and TimeStop for 5 s at t=1,
        // the car stays locked until t=6. Then the constraints saved by the first freeze are
        // restored.
        if (frozen++ == 0)
        {
            unfrozen = rigidbody.constraints;
        }
        rigidbody.velocity = Vector3.zero;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        yield return new WaitForSeconds(time);
        if (--frozen == 0)
        {
            rigidbody.constraints = unfrozen;
        }
    }

    /// <summary>
    /// A shield stops the attack; spikes stop it and crash the attacking car instead.
    /// </summary>
    public void OnPropAttack(PropType type, GameObject ownerOfWeapon)
    {
        if (car.isDead || effect == PropType.Shield)
        {
            return;
        }
        if (effect == PropType.Spike)
        {
            // The attacker is crashed through its own OnPropAttack with no owner. Its shield or
            // spikes still protect it, but nothing bounces back again, and a car never reflects
            // onto itself.
            CarProps attacker = ownerOfWeapon ? ownerOfWeapon.GetComponent<CarProps>() : null;
            if (attacker && attacker != this)
            {
                attacker.OnPropAttack(PropType.Spike, null);
            }
            return;
        }
        car.Crash();
    }
}
