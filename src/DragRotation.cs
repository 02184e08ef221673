/*
 * Rotates an object around the world Y axis as the user drags it, and also around the X axis when
 * OnlyY is off.
 */
using UnityEngine;

public class DragRotation : MonoBehaviour
{

    Transform mTransform;
    public bool OnlyY = true;
    public float rotationSpeed = 100f;

    void Awake()
    {
        mTransform = transform;
    }

    void OnDrag(Vector2 delta)
    {
        // Dividing by DPI, floored at 100, ties the angle to physical swipe distance: 50 pixels at
        // 100 dpi with speed 100 turns 50 degrees.
        float pixelSizeAdjustment = Mathf.Max(Screen.dpi, 100);
        if (NGUITools.GetActive(this))
        {
            mTransform.Rotate(Vector3.up, -delta.x / pixelSizeAdjustment * rotationSpeed, Space.World);
            // With OnlyY off, vertical drags also tilt the object around the world X axis.
            if (!OnlyY)
            {
                mTransform.Rotate(Vector3.left, -delta.y / pixelSizeAdjustment * rotationSpeed, Space.World);
            }
        }
    }
}
