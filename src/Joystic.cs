/*
 * Turns presses and drags on a UI widget into a joystick offset. The offset is kept in
 * currentNPosition, measured in units of halfRadius from the widget's starting position in its
 * parent's space.
 */
using UnityEngine;

public class Joystic : MonoBehaviour
{
	public float halfRadius = 60f;
    #region internal attribute
	public Vector2 currentNPosition;
    #endregion internal attribute
    #region Datamember
    Transform m_transform;
    Transform m_parent;
    GameObject m_gameObject;
    Vector2 _center;
    float _OneOverHalfRadius;
    UICamera.MouseOrTouch touch;
    Vector2 touchPos;
    #endregion DataMember

    #region Unity method
    void Awake()
    {
        m_transform = transform;
        m_gameObject = gameObject;
        m_parent = m_transform.parent;
        _center = new Vector2(m_transform.localPosition.x, m_transform.localPosition.y);
        // This is cached once, so changing halfRadius after Awake doesn't change the scale.
        _OneOverHalfRadius = 1f / halfRadius;
    }
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            SetPos();
        }
    }
    void SetPos()
    {
        touch = UICamera.currentTouch;
        touchPos = m_parent.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(touch.pos));
        // Example: with halfRadius 60, a touch 30 units right of center gives (0.5, 0); nothing
        // clamps the value, so touches past the radius go above 1.
        currentNPosition = (touchPos - _center) * _OneOverHalfRadius;
    }
    void OnDrag(Vector2 delta)
    {
        SetPos();
    }
	#endregion Unity method
}
