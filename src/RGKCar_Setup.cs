using UnityEngine;

/// <summary>
/// The car's parts: one active child under Wheels, Vents and Ornaments, and the engine or boost flame.
/// </summary>
public class RGKCar_Setup : MonoBehaviour
{
    public CarSize carSize = CarSize.Big;
    public Transform wheels;
    public Transform vents;
    public Transform ornaments;
    public GameObject boostFire;
    public GameObject engineFire;
    int shownWheel = -1;
    int shownVent = -1;
    int shownOrnament = -1;

    public void ChangeWheel(int id)
    {
        shownWheel = id;
        ShowChild(wheels, shownWheel);
    }

    public void ChangeVent(int id)
    {
        shownVent = id;
        ShowChild(vents, shownVent);
    }

    /// <summary>
    /// orID 0 hides every ornament.
    /// </summary>
    public void ChangeOrnament(int orID)
    {
        shownOrnament = orID;
        ShowChild(ornaments, shownOrnament);
    }

    // SetActiveRecursively (the garage's ShowCar) turns every part on; the shown ones are set again.
    void OnEnable()
    {
        ShowChild(wheels, shownWheel);
        ShowChild(vents, shownVent);
        ShowChild(ornaments, shownOrnament);
    }

    void ShowChild(Transform root, int id)
    {
        for (int i = 0; id >= 0 && i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            child.gameObject.active = child.name == id.ToString();
        }
    }

    public void SetupBoostFire()
    {
        boostFire.active = true;
        engineFire.active = false;
    }

    public void SetEngineFire()
    {
        boostFire.active = false;
        engineFire.active = true;
    }

    public void ChageBoostFireID(int fireID)
    {
        boostFire.GetComponent<LoadFireTexture>().LoadTexture(fireID);
    }
}
