/*
 * Sets up a pitch from scene markers and serves spawn points. Start copies prefabs onto the child
 * markers of several roots, unless the tutorial is running. Pitch index 4 uses the death roots and
 * has no small spheres, index 3 adds lifts, and low quality skips the small and prop spheres. The
 * door methods switch a door between the solid layer and its saved layer, toggling its collider
 * and opening or closing it. Respawn points come from a rotating slot order or from a free-slot
 * scan.
 */
using UnityEngine;

public class PitchInfo : MonoBehaviour
{

    /// <summary>
    /// Index 4 is read through carInitPos, so each list needs at least five entries.
    /// </summary>
    public Transform[] blueRespawnPos;
    public Transform[] redRespawnPos;
    /// <summary>
    /// Only Start's Init methods fill these arrays, and each stays null when its step is skipped.
    /// </summary>
    internal Transform[] smallSpeedSphere;
    internal Transform[] bigSpeedSphere;
    internal Transform[] propPos;

    internal Transform[] liftPos;

    public Transform smallSpeedSphereRoot;
    public Transform bigSpeedSphereRoot;
    public Transform propSphereRoot;
    public Transform liftRoot;

    public Transform deathBigRoot;
    public Transform deathPropRoot;

    public Transform smallSpeedPrefab;
    public Transform bigSpeedPrefab;
    public Transform propPrefab;
    public Transform liftPrefab;

    public GameObject redDoor;
    public GameObject blueDoor;

    public string solidDoorLayer;
    public SolidDoor redSolidDoor;
    public SolidDoor blueSolidDoor;
    public GameObject redDoorCollider;
    public GameObject blueDoorCollider;

    public Transform lightTrans;
    /// <summary>
    /// ChangeDoorToSolid saves this layer for ChangeDoorToNormal; one slot serves both colors, so
    /// it holds the layer of the door made solid last.
    /// </summary>
    private int defaultDoorLayer;

    /// <summary>
    /// Car i respawns at slot carInitPos[i]; ResetInitPos rotates the array left, e.g. {4, 1, 2} to
    /// {1, 2, 4}.
    /// </summary>
    private int[] carInitPos = { 4, 1, 2 };

    public void HideLight()
    {
        if (lightTrans)
            lightTrans.gameObject.active = false;
    }

    public void StartMoveLight()
    {
        // Needs lightTrans set and carrying a TweenScale.
        lightTrans.GetComponent<TweenScale>().PlayForward();
    }

    public void ChangeDoorToSolid(TeamColor color)
    {

        if (color == TeamColor.Red)
        {
            // Saved before the switch so the restore puts back this door's own layer.
            defaultDoorLayer = redDoor.layer;
            SetLayer(redDoor, LayerMask.NameToLayer(solidDoorLayer));
            redSolidDoor.CloseDoor();
            redDoorCollider.active = false;
        }
        else
        {
            defaultDoorLayer = blueDoor.layer;
            SetLayer(blueDoor, LayerMask.NameToLayer(solidDoorLayer));
            blueSolidDoor.CloseDoor();
            blueDoorCollider.active = false;
        }

    }

    public void ChangeDoorToNormal(TeamColor color)
    {
        // If no door has been made solid yet, defaultDoorLayer is still 0 and layer 0 is applied.
        if (color == TeamColor.Red)
        {
            SetLayer(redDoor, defaultDoorLayer);
            redDoorCollider.active = true;
            redSolidDoor.OpenDoor();
        }
        else
        {
            SetLayer(blueDoor, defaultDoorLayer);
            blueDoorCollider.active = true;
            blueSolidDoor.OpenDoor();
        }

    }

    public void SetLayer(GameObject go, int newLayer)
    {
        go.layer = newLayer;
    }

    /// <summary>
    /// Needs liftPos, which Start fills only on pitch index 3; markers with no LiftTrigger below
    /// them are passed over.
    /// </summary>
    public void ShowLift()
    {
        foreach (Transform t in liftPos)
        {
            LiftTrigger liftTrigger = t.GetComponentInChildren<LiftTrigger>();
            if (liftTrigger)
                liftTrigger.ShowLift();
        }
    }

    void Start()
    {

        // The tutorial spawns no pickups and no lifts.
        if (TutorialManager.isInTut)
        {

            return;
        }
        // Pitch index 4 uses its own roots and gets no small speed spheres.
        if (GlobalData.PitchIdx == 4)
        {

            InitBigSpeedSphere(deathBigRoot);


            InitPropSphere(deathPropRoot);
        }
        else
        {

            InitSmallSpeedSphere();
            InitBigSpeedSphere(bigSpeedSphereRoot);

            InitPropSphere(propSphereRoot);
        }
        if (GlobalData.PitchIdx == 3)
        {
            InitLift();
        }
    }


    /// <summary>
    /// GetComponentsInChildren returns the root plus every descendant at any depth, so nested
    /// objects count too; dropping the root leaves Length minus one, e.g. a root with three markers
    /// gives three.
    /// </summary>
    Transform[] GetChildItem(Transform root)
    {
        Transform[] tmp = root.GetComponentsInChildren<Transform>();

        int num = tmp.Length;
        Transform[] ret = new Transform[num - 1];
        for (int i = 0, j = 0; i < num; i++)
        {
            if (tmp[i] != root)
            {
                ret[j++] = tmp[i];
            }
        }
        return ret;
    }

    void InitBigSpeedSphere(Transform root)
    {
        // Markers are collected before any copy is parented, so the new prefabs are not counted as
        // markers.
        bigSpeedSphere = GetChildItem(root);
        for (int i = 0; i < bigSpeedSphere.Length; i++)
        {
            Transform go = Instantiate(bigSpeedPrefab) as Transform;
            go.parent = bigSpeedSphere[i];
            go.localPosition = Vector3.zero;
            go.localRotation = Quaternion.identity;
        }
    }

    void InitPropSphere(Transform root)
    {
        if (QualityManager.CurrentQuality == Quality.Low)
        {
            return;
        }
        propPos = GetChildItem(root);
        for (int i = 0; i < propPos.Length; i++)
        {
            Transform go = Instantiate(propPrefab) as Transform;
            go.parent = propPos[i];
            go.localPosition = Vector3.zero;
            go.localRotation = Quaternion.identity;
        }
    }

    void InitLift()
    {

        liftPos = GetChildItem(liftRoot);
        for (int i = 0; i < liftPos.Length; i++)
        {

            Transform go = Instantiate(liftPrefab) as Transform;
            go.parent = liftPos[i];
            go.localPosition = Vector3.zero;
            go.localRotation = Quaternion.identity;
        }
    }

    void InitSmallSpeedSphere()
    {
        if (QualityManager.CurrentQuality == Quality.Low)
        {
            return;
        }
        smallSpeedSphere = GetChildItem(smallSpeedSphereRoot);
        for (int i = 0; i < smallSpeedSphere.Length; i++)
        {
            Transform go = Instantiate(smallSpeedPrefab) as Transform;
            go.parent = smallSpeedSphere[i];
            go.localPosition = Vector3.zero;
            go.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// carIdx selects a slot through carInitPos, so it must be 0 to 2: car 0 gets slot 4 before any
    /// rotation and slot 1 after one ResetInitPos. Any color other than Blue reads the red list.
    /// </summary>
    public Vector3 GetRespawnPos(TeamColor color, int carIdx)
    {
        Transform[] respawnPos = null;
        if (color == TeamColor.Blue)
        {
            respawnPos = blueRespawnPos;
        }
        else
        {
            respawnPos = redRespawnPos;
        }

        return respawnPos[carInitPos[carIdx]].position;
    }

    /// <summary>
    /// Each car takes the slot that the next car had, and the first slot moves to the last car.
    /// </summary>
    public void ResetInitPos()
    {
        int head = carInitPos[0];
        int len = carInitPos.Length;
        for (int i = 0; i < len - 1; i++)
        {
            carInitPos[i] = carInitPos[i + 1];
        }
        carInitPos[len - 1] = head;
    }

    /// <summary>
    /// Any color other than Blue reads the red list; the result is the lowest free slot, not a
    /// random one.
    /// </summary>
    public Vector3 GetRandomPos(TeamColor color)
    {
        Transform[] respawnPos = null;
        if (color == TeamColor.Blue)
        {
            respawnPos = blueRespawnPos;
        }
        else
        {
            respawnPos = redRespawnPos;
        }
        int idx = 0;
        // Scans slots from 0 until one has no car near it; back to slot 0 when every slot has one.
        for (int i = 0; i < respawnPos.Length && Singleton<CarManager>.Instance.IsCarNearPos(respawnPos[idx].position); i++)
        {
            idx = (idx + 1) % (respawnPos.Length);
        }
        return respawnPos[idx].position;
    }
}
