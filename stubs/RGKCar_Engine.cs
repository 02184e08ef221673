// Stands in for the Racing Game Kit's car engine: it reports the car's speed, that of its rigidbody.
using UnityEngine;

public class RGKCar_Engine : MonoBehaviour
{
    public float SpeedAsKM { get { return rigidbody.velocity.magnitude * 3.6f; } }
}
