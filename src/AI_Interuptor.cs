/*
 * Switch whose Update calls the current state delegate every frame; each Enter method plays its
 * animation once and then swaps in an empty state method. A touch on the trigger runs
 * ExecuteInterruptor: while the switch is on, it plays the activate sound and raises
 * interruptorActivated, and while it is off, it plays the deny sound. ActivateInterruptor and
 * DeactivateInterruptor are the outside calls that turn it on and off.
 */
using UnityEngine;

public class AI_Interuptor : MonoBehaviour
{
	//PUBLIC

	public bool					bIsOn;

	public bool					bIsBlueAfterActivate;
	

	//PRIVATE
	private bool				bIsDone;

	private FState				StateMethod;

	public string				sSoundDeny		= "interruptor_deny";

	public string				sSoundActivate	= "interruptor_access";

	private TWEAK_Sound			scrptSound;

	public delegate void		DelegateInterruptorActivated();

	public DelegateInterruptorActivated	interruptorActivated;

	private delegate void		FState();
	
	
	
	//METHODS

	
	private void Start()
	{
		scrptSound = gameObject.GetComponent<TWEAK_Sound>();

		if ( scrptSound != null )
		{
			scrptSound.CreateSoundInMap( gameObject, sSoundDeny, false, 1.0f );
			scrptSound.CreateSoundInMap( gameObject, sSoundActivate, false, 1.2f );
		}
	}
	
	
	private void EnterIdle()
	{
	}

	private void Idle()
	{
	}


	private void EnterTurningOn()
	{
		bIsDone = false;

		// If a clip is still playing, the turn_on transition plays first with idle_on queued after
		// it; otherwise the idle_on pose is set at once.
		if (animation.isPlaying)
		{
			animation.Play("turn_on");
			animation.PlayQueued("idle_on");
		}
		else
		{
			animation.Play("idle_on");
		}

		StateMethod = TurningOn;
	}

	private void TurningOn()
	{
	}


	private void EnterTurningActivated()
	{
		bIsDone = true;
		// Clearing bIsOn sends later touches to the off branch, where bIsDone keeps the deny sound
		// silent.
		bIsOn = false;

		if (animation.isPlaying)
		{
			animation.Play("turn_activated");
			animation.PlayQueued("idle_activated");
		}
		else
		{
			animation.Play("idle_activated");
		}

		StateMethod = TurningActivated;
	}

	private void TurningActivated()
	{
	}
	
	
	private void EnterTurningOff()
	{
		bIsDone = false;

		if (animation.isPlaying)
		{
			animation.Play("turn_off");
			animation.PlayQueued("idle_off");
		}
		else
		{
			animation.Play("idle_off");
		}

		StateMethod=TurningOff;
	}

	private void TurningOff()
	{
	}
	
	
	public void ExecuteInterruptor()
	{
		if (bIsOn)
			{
				// With no listener attached, a switch that is on does nothing and keeps its state.
				if (interruptorActivated != null)
				{
					if (scrptSound != null )
					{
						scrptSound.PlaySound( sSoundActivate );
					}

					interruptorActivated();
					
					if (bIsBlueAfterActivate)
					{
						StateMethod=EnterTurningActivated;
					}
					
				}
			}
			else
			{
				
				if( !bIsDone && scrptSound != null )
				{
					scrptSound.PlaySound( sSoundDeny );
				}
			}
	}
	
	
	public void ActivateInterruptor()
	{
		if (scrptSound != null )
		{
			scrptSound.PlaySound( sSoundActivate );
		}

		if (!bIsOn)
		{
			bIsOn = true;

			StateMethod = EnterTurningOn;
		}
		else if (bIsDone)
		{
			
			StateMethod=EnterTurningOn;
		}
	}
	
	
	public void DeactivateInterruptor()
	{
		if( scrptSound != null )
		{
			scrptSound.PlaySound( sSoundDeny );
		}
		
		bIsOn = false;

		StateMethod = EnterTurningOff;
	}


	private void OnTriggerEnter(Collider other)
	{
		ExecuteInterruptor();
	}


	private void OnEnable()
	{
		// Stopping the animation makes the Enter method chosen below set the idle pose directly
		// and skip the transition.
		animation.Stop();
		
		if (bIsOn)
			StateMethod=EnterTurningOn;
		else
		{
			if (bIsBlueAfterActivate && bIsDone)
				StateMethod=EnterTurningActivated;
			else
				StateMethod=EnterTurningOff;
		}
	}
	
	
	private void Update()
	{
		StateMethod();
	}
}
