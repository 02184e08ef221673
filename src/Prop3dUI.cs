/*
 * Turns this object every frame so its forward axis points at the main camera, which is looked up
 * once in Start.
 */
using UnityEngine;

public class Prop3dUI : MonoBehaviour
{
    #region Datamember

    Transform mTransform;
    Transform cam;
    #endregion DataMember

    void Start()
    {
        mTransform = transform;
        cam = Camera.main.transform;
    }

    void Update()
    {
        mTransform.LookAt(cam);
    }
}
