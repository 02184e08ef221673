/*
 * Blocks a passage by activating the door object; opening deactivates it.
 */
using UnityEngine;

public class SolidDoor : MonoBehaviour
{
    public GameObject door;

    public void CloseDoor()
    {
        door.active = true;
    }

    public void OpenDoor()
    {
        door.active = false;
    }
}
