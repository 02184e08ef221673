/*
 * Throws a pooled mine 8 units ahead of its owner, along the camera's horizontal facing, in a
 * short arc. It then waits as a trigger and blows up on the first enemy car or ball that touches
 * it. Init must be called after spawning, since it sets the owner and starts the throw. Explosion
 * damage, the particle effect and the return to the pool all happen in LifeEnd.
 */
using UnityEngine;
using System.Collections;

public class Mine : MonoBehaviour
{
	public GameObject mineBg;
	#region internal attribute

	internal GameObject owner;
    #endregion internal attribute
    #region Datamember

    CarBase ownerCar;
    Transform mTransform;
    Rigidbody mRigidbody;
    #endregion DataMember

    #region Unity method

	public void Init(GameObject go)
	{
		mTransform = transform;
        mRigidbody = rigidbody;
		owner = go;
        ownerCar = go.GetComponent<CarBase>();

		Vector3 temCamDir = Camera.main.transform.forward;
		temCamDir.y = 0;
		temCamDir.Normalize();
		// The landing height is y 0.5; the throw loop stops once y drops to 0.1 or lower.
		Vector3 targetPos = mTransform.position + temCamDir * 8;
		targetPos.y = 0.5f;
		StartCoroutine(Move(targetPos));
	}

	public IEnumerator Move(Vector3 targetPos)
	{
		mineBg.active = false;
		Vector3 dir = targetPos - mTransform.position;
		dir.y = 0;
		float dist = dir.magnitude;
		dir /= dist;
		const float g = 200;
		const float t = 0.3f;
		// With g 200 and t 0.3, g*t is 60 and T is about 0.333 s. An 8-unit throw therefore gets a
		// horizontal speed of about 24 and an upward start of 30.
		const float T = 2 / (g * t) + t;
		Vector3 speed = dist / T * dir;
		speed.y = g * t * 0.5f;
		while (mTransform.position.y > 0.1f)
		{
			mTransform.Translate(speed * Time.deltaTime);
			speed.y -= Time.deltaTime * g;
			yield return null;
		}
		mineBg.active = true;
	}

    void OnTriggerEnter(Collider c)
    {
        if (!gameObject.active) { return; }
        if (null == c.attachedRigidbody)
        {
            return;
        }
        GameObject go = c.attachedRigidbody.gameObject;

        if (go == owner)
        {
            return;
        }

        if (go.CompareTag("Car"))
        {
            CarBase car = go.GetComponent<CarBase>();
			// Teammates and dead cars leave the mine armed, because LifeEnd is skipped for them.
			if (car.teamColor == ownerCar.teamColor || car.isDead)
			{
				return;
			}
			go.GetComponent<CarProps>().OnPropAttack(PropType.Mine, owner);
        }
        else if(go.CompareTag("Ball"))
        {
            go.GetComponent<Ball>().HitByExplosion(transform.position);
        }
		LifeEnd();
    }
    #endregion Unity method

    void LifeEnd()
    {
        Singleton<CarManager>.Instance.MissileExplosion(mTransform.position);
        PoolManager.Pools["Particle"].Spawn("baoza", transform.position);
        Singleton<PropsSystem>.Instance.DestoryProp(gameObject);
    }
}
