/*
 * Flies a pooled homing missile. It first climbs straight ahead to a set height, then turns toward
 * its target and chases it until it collides or one second has passed since launch. Init sets the
 * owner and target and starts the flight coroutine. LifeEnd stops that coroutine, triggers the
 * explosion, spawns the effect and returns the missile to the props pool.
 */
using UnityEngine;
using System.Collections;

public class SeekMissile : MonoBehaviour
{
    #region internal attribute
	public float speed = 50;
    public float seekPrecision = 2;
	internal GameObject owner;
	public GameObject explosionPrefab;
    #endregion internal attribute
    #region Datamember
    /// <summary>
    /// The second is counted from Init, so the climb uses up part of it too.
    /// </summary>
    const float lifeTime = 1f;
    CarBase ownerCar;
	Transform mTransform;
	Transform target;
	float spawnTime;
    #endregion DataMember

    #region Unity method
    void Awake()
    {
        mTransform = transform;
    }

    public virtual void Init(GameObject o, Transform pTarget)
	{
		owner = o;
        ownerCar = o.GetComponent<CarBase>();
		target = pTarget;
        spawnTime = Time.time;
		StartCoroutine(MoveSeq());
	}

	IEnumerator MoveSeq()
	{
        // The missile climbs at least 3 units above its launch height and never stops below y 8.
        float maxHigh = Mathf.Max(8, mTransform.position.y + 3);
        while (mTransform.position.y < maxHigh)
        {
            mTransform.Translate(Vector3.forward * speed * Time.deltaTime);
            yield return null;
        }
        // With no target, the missile explodes right after the climb.
        if (target == null)
        {
            LifeEnd();
            yield break;
        }
        float t = 0;
        while (true)
        {
            if (Time.time > spawnTime + lifeTime)
            {
                LifeEnd();
                yield break;
            }
            Vector3 targetPos = target.position;
            // Aims slightly above the target's pivot.
            targetPos.y += 0.2f;
            Vector3 targetDir = targetPos - mTransform.position;
            Quaternion targetQ = Quaternion.LookRotation(targetDir);
            // t only grows, so the turn tightens over time. With seekPrecision 2 it reaches 1
            // after 0.5 s, and from then on Lerp snaps straight to the target direction each
            // frame.
            t += Time.deltaTime * seekPrecision;
            mTransform.rotation = Quaternion.Lerp(mTransform.rotation, targetQ, t);
            mTransform.Translate(Vector3.forward * speed * Time.deltaTime * 1.5f);
            yield return null;
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        if (!gameObject.active) { return; }
        GameObject go = collision.gameObject;
        if (go == owner)
        {
            return;
        }
        if (go.CompareTag("Car"))
        {
            if (go.GetComponent<CarBase>().teamColor == ownerCar.teamColor)
            {
                return;
            }
            go.GetComponent<CarProps>().OnPropAttack(PropType.Missile, owner);
        }
        else if (go.CompareTag("Ball"))
        {
            go.GetComponent<Ball>().HitByExplosion(mTransform.position);
        }
        LifeEnd();
    }
    #endregion Unity method

    void LifeEnd()
    {
        // MoveSeq is halted here because a collision can also reach LifeEnd while the coroutine is
        // still running.
        StopAllCoroutines();
        Singleton<CarManager>.Instance.MissileExplosion(mTransform.position);
        PoolManager.Pools["Particle"].Spawn("baoza", mTransform.position);
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
    }
}
