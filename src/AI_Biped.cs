using UnityEngine;

/// <summary>
/// The character: walks along x, turns, crouches, climbs ladders and fires its weapon. It takes no
/// control while deactivated or dead, and dies with its life handler; a dead biped stays.
/// </summary>
[RequireComponent(typeof(GST_LifeHandler))]
public class AI_Biped : AI_GameElement
{
	//PUBLIC

	public float			fSpeed				= 3.0f;

	public float			fClimbSpeed			= 2.0f;

	public float			fTurboClimbFactor	= 2.0f;

	public AI_Weapon		scrptWeapon;

	public bool				bIsActivated		= true;			// an inactive biped takes no control


	//PRIVATE

	// The state numbers AI_Player reads through CurrentState.
	private const int		STATE_IDLE			= 0;

	private const int		STATE_WALK			= 1;

	private const int		STATE_CROUCH		= 2;

	private const int		STATE_CLIMBING		= 6;

	private const int		STATE_DEAD			= 7;

	private int				iState;

	private FState			StateMethod;

	private delegate void	FState();

	private AI_Ladder		scrptLadder;

	private Vector3			vClimbDirection;

	private bool			bTurbo;

	private int				iBulletLayer;

	private GST_LifeHandler	scrptLifeHandler;


	//METHODS

	private void Start()
	{
		// A biped starts facing front, along +x.
		transform.rotation = Quaternion.LookRotation( Vector3.right, Vector3.up );

		iBulletLayer = LayerMask.NameToLayer( "BulletPlayer" );

		scrptLifeHandler = GetComponent<GST_LifeHandler>();
		scrptLifeHandler.evtDie += Die;

		if ( scrptWeapon != null )
		{
			scrptWeapon.PickWeapon( transform );
		}

		EnterIdle();
	}


	private void Update()
	{
		StateMethod();
	}


	public int CurrentState
	{
		get { return iState; }
	}


	public bool IsFaceToFront
	{
		get { return transform.forward.x > 0; }
	}


	public void TurnBack()
	{
		transform.Rotate( new Vector3( 0, 180, 0 ) );
	}


	private bool CanControl()
	{
		return bIsActivated && iState != STATE_DEAD;
	}


	public void Move( Vector3 _vDirection )
	{
		if ( CanControl() && ( iState == STATE_IDLE || iState == STATE_WALK ) )
		{
			if ( ( _vDirection.x > 0 ) != IsFaceToFront )
			{
				TurnBack();
			}

			EnterWalk();
		}
	}


	public void Stop()
	{
		if ( CanControl() && iState == STATE_WALK )
		{
			EnterIdle();
		}
	}


	public void Crouch()
	{
		if ( CanControl() && ( iState == STATE_IDLE || iState == STATE_WALK ) )
		{
			EnterCrouch();
		}
	}


	public void StandUp()
	{
		if ( CanControl() && iState == STATE_CROUCH )
		{
			EnterIdle();
		}
	}


	/// <summary>
	/// On a ladder the action starts climbing.
	/// </summary>
	public void Action()
	{
		if ( CanControl() && scrptLadder != null && iState != STATE_CLIMBING )
		{
			EnterClimbing();
		}
	}


	public void EndAction()
	{
		bTurbo = false;
	}


	/// <summary>
	/// Climbs faster until the action is let go.
	/// </summary>
	public void TurboClimb()
	{
		bTurbo = true;
	}


	public void ChangeClimbingDirection( Vector3 _vDirection )
	{
		vClimbDirection = _vDirection;
	}


	public void EnterLadder( AI_Ladder _scrptLadder )
	{
		scrptLadder = _scrptLadder;
	}


	public void ExitLadder( AI_Ladder _scrptLadder )
	{
		if ( scrptLadder == _scrptLadder )
		{
			scrptLadder = null;

			if ( iState == STATE_CLIMBING )
			{
				EnterIdle();
			}
		}
	}


	public void EnabledBiped( bool _bEnabled )
	{
		Stop();
		bIsActivated = _bEnabled;
	}


	public void Fire( bool _bFire )
	{
		// Letting go always reaches the weapon, so no trigger stays held while the biped is off.
		if ( ( CanControl() || !_bFire ) && scrptWeapon != null )
		{
			scrptWeapon.Fire( _bFire, iBulletLayer, false );
		}
	}


	public override void TakeDamage( int _damage, Vector3 _damagePosition )
	{
		if ( iState != STATE_DEAD )
		{
			scrptLifeHandler.LoseLife( _damage );
		}
	}


	public void InstantKill()
	{
		scrptLifeHandler.Die();
	}


	private void Die( object _sender )
	{
		if ( iState == STATE_DEAD )
		{
			return;
		}

		if ( scrptLadder != null )
		{
			scrptLadder.ForgetBiped();
			scrptLadder = null;
		}

		iState = STATE_DEAD;
		StateMethod = Idle;
	}


	private void EnterIdle()
	{
		iState = STATE_IDLE;
		StateMethod = Idle;
	}

	private void Idle()
	{
	}


	private void EnterWalk()
	{
		iState = STATE_WALK;
		StateMethod = Walk;
	}

	private void Walk()
	{
		transform.position += transform.forward * fSpeed * Time.deltaTime;
	}


	private void EnterCrouch()
	{
		iState = STATE_CROUCH;
		StateMethod = Idle;
	}


	private void EnterClimbing()
	{
		iState = STATE_CLIMBING;
		vClimbDirection = Vector3.zero;
		StateMethod = Climbing;
	}

	private void Climbing()
	{
		float fClimbStep = vClimbDirection.y * fClimbSpeed * Time.deltaTime;

		if ( bTurbo )
		{
			fClimbStep *= fTurboClimbFactor;
		}

		transform.position += scrptLadder.transform.up * fClimbStep;
	}
}
