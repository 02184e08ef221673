/*
 * A floating bar with a name and progress that follows a target once Show has run. Each frame it
 * sits above the target, copies the camera's rotation and scales with camera distance. Show tints
 * it by team and caches the camera, so Update does nothing before that.
 */
using System;
using UnityEngine;

public class Ref : MonoBehaviour
{

    internal Transform target;
    public UISprite sprite;
    public UIProgressBar progressBar;
    public UILabel nameLabel;
    private Transform mTransform;
    private Vector3 pos;
    private Transform cam;

    internal float offsetY = 3;
    internal TeamColor color = TeamColor.Blue;

    public void SetVisible(bool visible)
    {
        gameObject.SetActiveRecursively(visible);
    }

    public void Show(Transform t, TeamColor c, float offset, String name)
    {
        // The extra 0.5 lifts the bar higher, e.g. offset 3 places it 3.5 units above the target.
        offsetY = offset + 0.5f;
        target = t;
        color = c;
        mTransform = transform;
        cam = Camera.main.transform;
        if (color == TeamColor.Red)
        {
            sprite.spriteName = "xiutiao_hong";
            nameLabel.color = Color.red;
        }
        else
        {
            sprite.spriteName = "xiutiao_lan";
            nameLabel.color = Color.blue;
        }
        nameLabel.text = name;
        gameObject.SetActiveRecursively(true);
    }

    public void SetProgress(float v)
    {
        if (progressBar)
        {
            progressBar.value = v;
        }
    }
    void Update()
    {
        if (target == null)
        {
            return;
        }

        float dis = (cam.position - mTransform.position).sqrMagnitude;
        // This uses squared distance, so the scale is 4 within 2 units and 6 beyond about 2.45
        // units.
        float s = Mathf.Clamp(dis, 4f, 6f);
        mTransform.localScale = new Vector3(s, s, s);
        pos = target.position;
        pos.y += offsetY;
        mTransform.position = pos;
        mTransform.rotation = cam.rotation;
    }
}
