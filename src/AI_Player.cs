/*
 * Turns GST_Input events into biped controller calls. The handlers subscribed in Init, which runs
 * from Awake, pass on action, fire, crouch and move requests, and switch to climbing calls while
 * the character is in the climbing state. Horizontal and vertical input arrive in separate events,
 * so v3ControllerDirection keeps the latest value of each axis for the climbing direction.
 */
using UnityEngine;

public class AI_Player : AI_BipedController
{
	private const int	STATE_EDGING	= 5;

	private const int	STATE_CLIMBING	= 6;
		
	private GST_Input	input;
	
  	private Vector3     v3ControllerDirection;



	private void Awake()
	{
		Init();
	}
	
	protected override void Init()
	{
		base.Init();
		
		input = GST_StaticFunctions.GetVariableStore().scrptInput;
		input.ActionButton += ActionHandler;
		input.ActionButtonRelease += ActionReleasedHandler;
		input.FireButton += FireHandler;
		input.StopFireButton += StopFireHandler;
		input.HorizontalMove += HorizontalMoveHandler;
		input.VerticalMove += VerticalMoveHandler;
	}
		

	private void ActionHandler( object sender )
	{
		if ( iabdCharacter.CurrentState == STATE_CLIMBING )
		{
			iabdCharacter.TurboClimb();
		}
		else
		{
			ControlAction();
		}
	}


	private void ActionReleasedHandler( object sender )
	{
		ControlEndAction();
	}


	private void FireHandler( object sender )
	{
		ControlFire( true );
	}
	

	private void StopFireHandler( object sender )
	{
		ControlFire( false );
	}

	
	private void HorizontalMoveHandler( object sender, GST_EventArgs e )
	{
		Vector3 v3CurrentDirection = e.direction;
						
		v3LastDirection = v3CurrentDirection;
		
		// Beyond 0.5 either way the character moves; a smaller nonzero tilt only stops it and
		// turns it to face that side, unless it is edging. Example: an x of 0.3 while not facing
		// front stops the character and calls TurnBack.
		if ( v3CurrentDirection.x < -0.5 || v3CurrentDirection.x > 0.5 )
		{
			ControlMove( v3CurrentDirection );
		}
		else if( v3CurrentDirection.x != 0 )
		{
			ControlStop();
			
			if( v3CurrentDirection.x > 0 )
			{
				if( !iabdCharacter.IsFaceToFront && iabdCharacter.CurrentState != STATE_EDGING )
				{
					iabdCharacter.TurnBack();
				}
			}
			else
			{
				if( iabdCharacter.IsFaceToFront && iabdCharacter.CurrentState != STATE_EDGING )
				{
					iabdCharacter.TurnBack();
				}
			}
		}
		else
		{
			ControlStop();
		}
		
		
		v3ControllerDirection.x = v3CurrentDirection.x;
		
		if ( iabdCharacter.CurrentState == STATE_CLIMBING )
		{
			iabdCharacter.ChangeClimbingDirection( v3ControllerDirection );
		}
	}
	

	
	private void VerticalMoveHandler( object sender, GST_EventArgs e )
	{
		int iCurrentCharacterState = iabdCharacter.CurrentState;
		Vector3 v3CurrentDirection = e.direction;
				
		if   ( iCurrentCharacterState != STATE_CLIMBING  )
		{
	        // Outside climbing, a downward tilt past 0.5 crouches and any other value stands up;
	        // while climbing, vertical input only steers the climb.
	        if (v3CurrentDirection.y < -0.5 )
	        {
	            ControlCrouch();
	        }
	        else
	        {
                ControlStandUp();
            }
        }
		
		v3ControllerDirection.y = v3CurrentDirection.y;
		

		if ( iabdCharacter.CurrentState == STATE_CLIMBING  )
		{
			iabdCharacter.ChangeClimbingDirection( v3ControllerDirection );
		}
	}
}
