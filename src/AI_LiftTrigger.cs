/*
 * Parents Player-tagged colliders to this transform while they are inside its trigger, so they
 * move with it, and unparents them on exit.
 */
using UnityEngine;

public class AI_LiftTrigger : MonoBehaviour
{
	private Transform	trsfParentTransform;

	private Transform	trsf;					// script's transform

	private Transform 	trsfHeroParent;


	private void Awake ()
	{
		trsf = transform;
	}


	private void OnTriggerEnter( Collider other)
	{
        if (other == null)
        {
            Debug.LogWarning("AI_LiftTrigger::OnTriggerEnter NULL parameter");
        }

        // Skipping an object already parented here avoids setting the same parent again.
        if (other.tag == "Player" && other.transform.parent != trsf )
        {
            other.transform.parent = trsf;
        }
	}

	private void OnTriggerExit( Collider other )
	{
		// Clears the parent on exit only when it is this lift.
		if (other.tag == "Player" && other.transform.parent == trsf )
		{
			other.transform.parent = null;
		}
	}
}
