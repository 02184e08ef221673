// Stands in for the Racing Game Kit's car engine: it reports the car's speed.
using UnityEngine;

public class RGKCar_Engine : MonoBehaviour
{
    // Metres per second, set by the scene or a test.
    public float speed;

    public float SpeedAsKM { get { return speed * 3.6f; } }
}
