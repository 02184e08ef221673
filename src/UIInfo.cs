/*
 * A component with no members; it only marks its GameObject.
 */
using UnityEngine;

public class UIInfo : MonoBehaviour
{
}
