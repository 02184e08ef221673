/*
 * Hides the pickup trigger when a prop is taken and turns it back on after cd seconds.
 */
using UnityEngine;
using System.Collections;

public class PropPos : MonoBehaviour
{
	public GameObject trigger;
	public float cd = 5;
	public void OnGetProp()
	{
		trigger.SetActiveRecursively(false);
		StartCoroutine(ReviveProp());
	}

	IEnumerator ReviveProp()
	{
		yield return Yielder.GetWaitForSeconds(cd);
		trigger.SetActiveRecursively(true);
	}
}
