/*
 * Parents the line to its target with zero local offset and rotation, so it follows and turns with
 * the target.
 */
using UnityEngine;

public class PropLine : MonoBehaviour
{
    #region internal attribute
	//投射物目标
	internal Transform target;

    #endregion internal attribute
    #region Datamember
    Transform mTransform;
    #endregion DataMember
    #region Unity method

    void Awake()
    {
        mTransform = transform;
    }

	public void Init(Transform pTarget)
	{
        target = pTarget;
        mTransform.parent = pTarget;
        mTransform.localPosition = Vector3.zero;
        mTransform.localEulerAngles = Vector3.zero;
	}
    #endregion Unity method

}
