/*
 * Moves a pooled claw prop straight ahead from its owner's car until it hits something or its
 * lifetime runs out. At that point it returns to the props pool and leaves an explosion effect.
 * Init must run after each spawn to set the owner and restart the lifetime clock.
 */
using UnityEngine;

public class Claw : MonoBehaviour
{
    #region internal attribute

	internal GameObject owner;
    #endregion internal attribute
    #region Datamember
    public float speed = 50;
    public float lifeTime = 5;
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

    /// <summary>
    /// Keeps the launcher so hits on it are ignored and its team can be compared, and restarts the
    /// lifeTime countdown.
    /// </summary>
    public virtual void Init(GameObject o)
	{
		owner = o;

        ownerCar = o.GetComponent<CarBase>();
        spawnTime = Time.time;
    }

	void Update()
	{
        // Velocity is cleared every frame so the rigidbody never drifts; movement comes only from
        // the Translate below.
        rigidbody.velocity = Vector3.zero;
        if (Time.time > spawnTime + lifeTime)
        {
            LifeEnd();
            return;
        }
        mTransform.Translate(Vector3.forward * speed * Time.deltaTime);

	}

    void OnCollisionEnter(Collision collision)
    {
        if (!gameObject.active) { return; }
        GameObject go = collision.gameObject;
        if(go == owner)
        {
            return;
        }

        if (go.CompareTag("Car"))
        {
            if(go.GetComponent<CarBase>().teamColor != ownerCar.teamColor)
            {
                go.GetComponent<CarProps>().OnPropAttack(PropType.Claw, owner);
            }
        }
        else if(go.CompareTag("Ball"))
        {
            go.GetComponent<Ball>().OnClaw(owner);
        }
        // Any hit other than the owner reaches this, including a same-team car, which takes no
        // effect but still ends the claw.
        LifeEnd();
    }
    #endregion Unity method

    void LifeEnd()
    {
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
        PoolManager.Pools["Particle"].Spawn("baoza", mTransform.position);
    }
}
