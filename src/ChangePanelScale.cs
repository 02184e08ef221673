/*
 * Scales a panel uniformly with the screen's aspect ratio once, at Awake.
 */
using UnityEngine;

public class ChangePanelScale : MonoBehaviour
{
    public UIChangeType changeType;
    void Awake()
    {
        // The ratio is taken relative to 5:3, so a 1920x1080 screen gives 1.778 / 1.667 ≈ 1.067.
        float r = (float)Screen.width / Screen.height / 1.6666666f;
        transform.localScale = new Vector3(r, r, r);
    }
}
