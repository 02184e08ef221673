/*
 * Each frame maps the engine's km/h onto rotation speed: 0 when stopped, 360 at 50 km/h, capped at
 * 720 from 100 km/h.
 */
using UnityEngine;

public class SetSpeed : MonoBehaviour
{
    public Rotation rotation;
    private RGKCar_Engine engine;
    public float maxAngularSpeed = 720;

    void Start()
    {
        engine = GetComponent<RGKCar_Engine>();
    }

    void Update()
    {
        if (rotation && engine)
        {

            rotation.rotateSpeed = Mathf.Lerp(0, maxAngularSpeed, engine.SpeedAsKM / 100.0f);
        }

    }
}
