/*
 * Passes every collider that enters its trigger, whatever its tag, to the assigned lift's
 * PlayerCollideUnderLift, which decides whether the lift reacts.
 */
using UnityEngine;

public class AI_LiftPlayerDetector : MonoBehaviour
{
	//PUBLIC
	public AI_Lift	scrptLift;


	//METHODS

	private void Start ()
	{
		if ( scrptLift == null )
		{
			Debug.LogError("null ref!");
		}
	}

	private void OnTriggerEnter( Collider other)
	{
        if (other != null)
        {
            scrptLift.PlayerCollideUnderLift(other.gameObject);
        }
        else
        {
            Debug.LogWarning("AI_LiftPlayerDetector::OnTriggerEnter NULL parameter");
        }
	}
}
