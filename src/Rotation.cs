using UnityEngine;

public class Rotation : MonoBehaviour
{
    // Degrees per second about the local x axis.
    public float rotateSpeed;

    void Update()
    {
        transform.Rotate(Vector3.right, rotateSpeed * Time.deltaTime, Space.Self);
    }
}
