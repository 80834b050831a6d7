using UnityEngine;

/// <summary>
/// Lift moving between floors placed at its buttons' positions; floor i is tscrptLiftButtons[i].
/// </summary>
public class AI_Lift : MonoBehaviour
{
	//PUBLIC

	public AI_Interuptor	scrptInterruptor;						// interruptor that can activate this lift

	public float			fSpeed;									// the speed the lift moves with

	public AI_LiftButton[] 	tscrptLiftButtons;						// the buttons to move to different floor


	//PRIVATE

	public int				iCurFloor;								// index of the current floor the lift is at
	private bool			bPrevWasUp;								// last direction user was taken

	private FState 			StateMethod;

	private delegate void	FState();

	private int				iNbFloor;								// number of tvFloors

	private Vector3			vCurFloorToGo;							// the next floor to go

	private Transform		trsfCurTransform;						// a transform used to optimize the script

	private Vector3[]		tvFloors;								// a table of floors

	private Vector3			vDir;									// the direction to go to the next floor

	private bool			bIsLifting;								// is lift moving?

	private float			fColliderHeight;						// the size of the head of the lift

	private TWEAK_Sound		scrptSound;
	
	public bool				bFloorsCollideWithPlayer;				// if true, floors actually physically move player

	public string			sSoundLiftStart			= "lift_start";

	public string			sSoundLiftMove			= "lift";

	public string			sSoundLiftStop			= "lift_stop";


	//METHODS

	private void Start ()
	{
		trsfCurTransform = transform;

		//calc numbers of floors according to buttons fTransform

		iNbFloor = tscrptLiftButtons.Length;
		// Floor count equals button count; with no buttons any move would index an empty table.
		tvFloors = new Vector3[iNbFloor];
		for(int iIndexFloor=0; iIndexFloor<iNbFloor; iIndexFloor++ )
		{
			tvFloors[iIndexFloor] = tscrptLiftButtons[iIndexFloor].transform.position;

			// send pointer to this scriptLift in buttons 
			tscrptLiftButtons[iIndexFloor].SetLift( this, iIndexFloor );
		}

		bPrevWasUp = true;

		scrptSound = gameObject.GetComponent<TWEAK_Sound>();
		
		StateMethod = EnterIdle;

		if ( scrptInterruptor != null )
		{
			scrptInterruptor.interruptorActivated += LiftNext;
		}

		InitSound();
	}
	
	
	private void InitSound()
	{
		if ( scrptSound != null )
		{
			scrptSound.CreateSoundInMap( gameObject, sSoundLiftMove, true, 0.7f );
			scrptSound.CreateSoundInMap( gameObject, sSoundLiftStart, false, 1.0f );
			scrptSound.CreateSoundInMap( gameObject, sSoundLiftStop, false, 1.0f );
		}
	}
	
	
	private void Update()
	{
		StateMethod();
	}
	
	
	// called when a button activate a floor unlocking
	public void FloorUnlocked( int _iFloor )
	{
		// Unlocking only matters for the floor the lift is heading to or standing at.
		if( _iFloor == iCurFloor )
		{
			scrptInterruptor.ActivateInterruptor();
		}
	}


	public void CallLift( int _iFloor )
	{
        if (iCurFloor != _iFloor)
        {
            // iCurFloor is the target floor as soon as a move starts, not the floor reached.
            iCurFloor = _iFloor;

            StateMethod = EnterLifting;
        }
	}


	public void LiftUp()
	{
		if (!bIsLifting)
		{
			// At the top floor an up request reverses downward; LiftDown does the mirror, so a
			// single-floor lift does nothing.
			if ( (iCurFloor + 1) < iNbFloor )
			{
				iCurFloor++;

				bPrevWasUp = true;

                StateMethod = EnterLifting;
			}
			else if (iCurFloor > 0)
			{
				LiftDown();
			}
		}
	}

	
	public void LiftDown()
	{
		if (!bIsLifting)
		{
			if (iCurFloor > 0)
			{
				iCurFloor--;
				
				bPrevWasUp = false;

                // All moves use EnterLifting; the direction comes from the target position.
                StateMethod = EnterLifting;
			}
			else if ( (iCurFloor + 1) < iNbFloor )
			{
				LiftUp();
			}
		}
	}
	
	
	public void LiftNext()
	{
		if (bPrevWasUp)
		{
			LiftUp();
		}
		else
		{
			LiftDown();
		}
	}


	private void EnterIdle()
	{
		bIsLifting = false;

		StateMethod = Idle;
	}

	private void Idle()
	{
	}


	private void EnterLifting()
	{
		// A floor flagged as locked turns the switch off when the lift heads there.
		if ( scrptInterruptor != null && iCurFloor < tscrptLiftButtons.Length )
		{
			if (tscrptLiftButtons[iCurFloor].bLockLiftAtThisFloor)
			{
				scrptInterruptor.DeactivateInterruptor();
			}
			else
			{
				scrptInterruptor.ActivateInterruptor();
			}
		}

		bIsLifting = true;

		vCurFloorToGo = tvFloors[iCurFloor];
		
		// The direction is fixed at the start of a move, so it is a straight line to the target.
		vDir = Vector3.Normalize( vCurFloorToGo - trsfCurTransform.position );

		StateMethod = Lifting;

		if ( scrptSound != null )
		{
			scrptSound.PlaySound( sSoundLiftStart );
			scrptSound.PlaySound( sSoundLiftMove );
		}
	}

	private void Lifting()
	{
		Vector3 v = vCurFloorToGo - trsfCurTransform.position;
		
		// Arrival when within about 0.14 units (squared 0.02); a step never goes past the floor.
		if( v.sqrMagnitude > 0.02f )
		{
			trsfCurTransform.position += ( vDir * Mathf.Min( Time.smoothDeltaTime * fSpeed, v.magnitude ) );
		}
		else 
		{
			if ( iCurFloor < tscrptLiftButtons.Length )
			{
				tscrptLiftButtons[iCurFloor].FloorReached();
				
				if ( scrptSound != null )
				{
					scrptSound.StopSound( sSoundLiftMove );
					scrptSound.PlaySound( sSoundLiftStop );
				}
			}
			
			
			StateMethod = EnterIdle;
		}
	}

	
	public void PlayerCollideUnderLift( GameObject _goPlayer )
	{
		// Without colliding floors only the bottom floor pushes the lift up when the player is
		// underneath.
		if ( bFloorsCollideWithPlayer || iCurFloor == 0 )
		{
			// Acts only while the lift is descending; bumping it pushes its target one floor up.
			if( bIsLifting && ( vCurFloorToGo - trsfCurTransform.position ).y < 0  )
			{
	            iCurFloor++;
	
	            // iCurFloor stays incremented even when no floor above exists.
	            if (iCurFloor < iNbFloor)
	            {
	                StateMethod = EnterLifting;
	            }
			}
		}
	}
}
