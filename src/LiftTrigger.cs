/*
 * Pushes any rigidbody entering the trigger toward the fixed point (0, 50, 0) and replays a tween;
 * OnFinishedMove plays that tween back.
 */
using UnityEngine;
public class LiftTrigger : MonoBehaviour
{
    public UITweener tweener;
	Vector3 targetPos = new Vector3(0, 50, 0);
	void OnTriggerEnter(Collider other)
	{
        Rigidbody otherRigidbody = other.attachedRigidbody;
        if (otherRigidbody)
        {
            Vector3 trueDir = (targetPos - otherRigidbody.transform.position).normalized;
            // Acceleration mode ignores mass, so every body gets the same 600-unit push for this
            // physics step.
            otherRigidbody.AddForce(trueDir * 600, ForceMode.Acceleration);
        }

		ShowLift ();
	}

	public void ShowLift()
	{
        tweener.ResetToBeginning();
        tweener.PlayForward();
	}

	public void OnFinishedMove ()
	{
        tweener.PlayReverse();
	}
}
