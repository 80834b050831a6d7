using UnityEngine;

/// <summary>
/// Base of what drives a biped; each control is handed on to the biped of the same object.
/// </summary>
public class AI_BipedController : MonoBehaviour
{
	//PROTECTED

	protected AI_Biped		iabdCharacter;

	protected Vector3		v3LastDirection;


	//METHODS

	protected virtual void Init()
	{
		iabdCharacter = GetComponent<AI_Biped>();
	}


	protected void ControlAction()
	{
		iabdCharacter.Action();
	}


	protected void ControlEndAction()
	{
		iabdCharacter.EndAction();
	}


	protected void ControlFire( bool _bFire )
	{
		iabdCharacter.Fire( _bFire );
	}


	protected void ControlMove( Vector3 _vDirection )
	{
		iabdCharacter.Move( _vDirection );
	}


	protected void ControlStop()
	{
		iabdCharacter.Stop();
	}


	protected void ControlCrouch()
	{
		iabdCharacter.Crouch();
	}


	protected void ControlStandUp()
	{
		iabdCharacter.StandUp();
	}
}
