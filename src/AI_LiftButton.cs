using UnityEngine;

/// <summary>
/// Per-floor button; SetLift from AI_Lift.Start must run before CallLift or UnlockThisFloor.
/// </summary>
public class AI_LiftButton : MonoBehaviour
{
	//PUBLIC
	public delegate void DelegateFloorReached();

	public DelegateFloorReached floorReached;

	public bool bLockLiftAtThisFloor;		// if true, the lift's interruptor is turned off when the lift heads to this floor


	//PRIVATE
	private AI_Lift scrptLift;

	private int iFloor;


	//METHODS

	public void SetLift( AI_Lift _scrptLift, int _iFloor )
	{
		scrptLift = _scrptLift;

		iFloor = _iFloor;
	}



	public void CallLift()
	{
		scrptLift.CallLift( iFloor );
	}

	
	public void UnlockThisFloor()
	{
		// Clears the lock before telling the lift, so the lift sees the floor as open.
		bLockLiftAtThisFloor = false;	
		scrptLift.FloorUnlocked( iFloor );
	}

	public void FloorReached()
	{
		if( floorReached != null )
		{
			floorReached();
		}
	}
}
