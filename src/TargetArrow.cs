/*
 * An arrow that, after Show, sits offsetY above its target each frame, copies the main camera's
 * rotation and scales with camera distance. Awake caches the transform that Update moves.
 */
using UnityEngine;

public class TargetArrow : MonoBehaviour
{

    public Transform target;
    private Transform mTransform;
    private Vector3 pos;
    private Transform cam;

    internal float offsetY = 3;
    void Awake()
    {
        mTransform = transform;
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActiveRecursively(visible);
    }

    public void Show(Transform t, float offset)
    {
        offsetY = offset;
        target = t;
        cam = Camera.main.transform;
        // Activates only when inactive, so a repeat Show just retargets.
        if (!gameObject.active)
        {
            gameObject.SetActiveRecursively(true);
        }
    }
    void Update()
    {
        if (target == null)
        {
            return;
        }
        float dis = (cam.position - mTransform.position).sqrMagnitude;
        // This uses squared distance, so the scale is 1 within 1 unit and 10 beyond about 3.16
        // units.
        float s = Mathf.Clamp(dis, 1f, 10f);
        mTransform.localScale = new Vector3(s, s, s);
        pos = target.position;
        pos.y += offsetY;
        mTransform.position = pos;
        mTransform.rotation = cam.rotation;
    }
}
