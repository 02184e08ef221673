/*
 * Drives a pooled missile that flies straight and explodes on its first hit with a non-owner,
 * non-teammate, or when lifeTime runs out. Update only watches the lifetime. FixedUpdate clears
 * the rigidbody velocity and moves the missile through the overridable Move, so subclasses can
 * change the flight path. Init must run after each spawn to set the owner, team and start time.
 */
using UnityEngine;

public class SimpleMissile : MonoBehaviour
{
    #region internal attribute
	public float speed = 50;
	internal GameObject owner;
    public float lifeTime = 3;
    #endregion internal attribute
    #region Datamember

    protected Transform myTransform;
    protected Rigidbody mRigidbody;
    float spawnTime;
    CarBase ownerCar;
    #endregion DataMember

    #region Unity method
    void Awake()
    {
        myTransform = transform;
    }

    public virtual void Init(GameObject o)
    {
        owner = o;
        ownerCar = o.GetComponent<CarBase>();
        spawnTime = Time.time;
        // The rigidbody is cached here rather than in Awake, so FixedUpdate depends on Init having
        // run.
        mRigidbody = rigidbody;
    }

    void Update()
    {
        if (Time.time > spawnTime + lifeTime)
        {
            LifeEnd();
            return;
        }
    }

    void FixedUpdate()
    {
        // Clearing velocity every physics step leaves Move as the only source of motion.
        mRigidbody.velocity = Vector3.zero;
        Move();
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
            // Same-team cars are passed through without ending the missile.
            if (go.GetComponent<CarBase>().teamColor == ownerCar.teamColor)
            {
                return;
            }
            go.GetComponent<CarProps>().OnPropAttack(PropType.Missile, owner);
        }
        else if(go.CompareTag("Ball"))
        {
            go.GetComponent<Ball>().HitByExplosion(myTransform.position);
        }
        LifeEnd();
    }

    protected virtual void Move()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each call covers speed
        // units per second of simulated time.
        myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
    #endregion Unity method

    void LifeEnd()
    {
        Singleton<CarManager>.Instance.MissileExplosion(myTransform.position);
        PoolManager.Pools["Particle"].Spawn("baoza", myTransform.position);
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
    }
}
