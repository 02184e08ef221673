/*
 * Attaches a circle marker to a target. A small marker floats ahead of the target along the
 * camera's horizontal facing; a large one sits on the target.
 */
using UnityEngine;

public class PropCircle : MonoBehaviour
{
    #region Datamember
    internal Transform target;
    Transform mTransform;
    Transform cam;
    #endregion DataMember

    void Awake()
    {
        mTransform = transform;
    }

    public void Init(Transform pTarget, bool isSmall)
    {
        target = pTarget;
        mTransform.parent = pTarget;
        if (isSmall)
        {
            mTransform.localScale = new Vector3(4, 4, 4);
            cam = Camera.main.transform;
        }
        else
        {
            mTransform.localPosition = Vector3.zero;
            mTransform.localScale = new Vector3(18, 18, 18);
        }
        // Only the small marker keeps LateUpdate running, and the large one never sets cam.
        enabled = isSmall;
    }

    void LateUpdate()
    {
        Vector3 temCamDir = cam.forward;
        temCamDir.y = 0;
        temCamDir.Normalize();
        // The marker is placed 6 units ahead on the ground plane at y 0.5, and this is recomputed
        // after the frame's other updates.
        Vector3 temPos = target.position + temCamDir * 6;
        temPos.y = 0.5f;
        mTransform.position = temPos;
    }
}
