using UnityEngine;

public class SolidDoor : MonoBehaviour
{
    public GameObject door;

    public void CloseDoor()
    {
        door.SetActive(true);
    }

    public void OpenDoor()
    {
        door.SetActive(false);
    }
}
