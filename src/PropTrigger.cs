/*
 * Pickup spot that holds one random prop. Each time it is enabled, it rolls a new type and places
 * the matching box on itself.
 */
using UnityEngine;
using static GlobalDefine;

public class PropTrigger : MonoBehaviour
{
	#region Datamember
	PropType type;
    Transform propBox;
    #endregion DataMember
    public void OnEnable()
    {
        type = Singleton<PropsSystem>.Instance.GenRandomProp();
        propBox = Singleton<PropsSystem>.Instance.GetPropBox(type);
        propBox.parent = transform;
        propBox.localPosition = Vector3.zero;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!gameObject.active)
        {
            return;
        }
		Rigidbody otherRigidbody = other.attachedRigidbody;
		if (otherRigidbody)
		{
			CarBase carBase = otherRigidbody.GetComponent<CarBase>();
			// Any rigidbody that carries a CarBase can take the prop, but only the player car gets
			// the pickup effect.
			if (carBase)
			{
				if (carBase.isPlayerCar)
				{
					PoolManager.Pools["Particle"].Spawn("WeaponEffect", transform.position);
				}
                Singleton<PropsSystem>.Instance.DestoryPropBox(propBox);
				// This notifies the parent PropPos, which deactivates its trigger object for cd
				// seconds.
				transform.GetComponentInParent<PropPos>().OnGetProp();
				carBase.carProps.OnGetProp(type);
			}
		}
    }
}
