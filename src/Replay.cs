/*
 * Carries one public flag, isReplay, for other components to set and read.
 */
using UnityEngine;

public class Replay : MonoBehaviour
{
    public bool isReplay;
}
