/*
 * Extensions that set one axis of a transform's local rotation or position, keeping the other two.
 */
using UnityEngine;

public static class TransformExtension
{
    public static void SetLocalEulerY(this Transform t, float y)
    {
        // Vector3 is a struct, so the edited copy must be assigned back.
        Vector3 e = t.localEulerAngles;
        e.y = y;
        t.localEulerAngles = e;
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }
}
