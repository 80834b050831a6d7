using UnityEngine;

/// <summary>
/// The main camera: it stands at its offset from the target and looks at the target's point; it can
/// blend to new offsets, shake, and hold at another transform for a while.
/// </summary>
public class GST_CameraFollow : MonoBehaviour
{
	//PUBLIC

	public Transform		trsfTarget;

	public Vector3			vTargetOffset		= new Vector3( 0, 2, -10 );		// where it stands, from the target

	public Vector3			vLookOffset			= Vector3.up;					// where it looks, from the target

	public float			fFollowSpeed		= 5.0f;


	//PRIVATE

	private FState			StateMethod;

	private delegate void	FState();

	private Vector3			vNewTargetOffset;

	private Vector3			vNewLookOffset;

	private float			fTransitionSpeed;

	private bool			bTransition;

	private float			fSwitchEndTime;

	private float			fShakeAmplitude;

	private float			fShakeEndTime;

	private Vector3			vShake;


	//METHODS

	private void Start()
	{
		if ( trsfTarget != null )
		{
			TWEAK_CameraOffSetRelayer scrptRelayer = trsfTarget.GetComponent<TWEAK_CameraOffSetRelayer>();

			if ( scrptRelayer != null )
			{
				scrptRelayer.SetScriptCameraFollow( this );
			}
		}

		StateMethod = Follow;
	}


	private void LateUpdate()
	{
		transform.position -= vShake;

		StateMethod();

		vShake = Vector3.zero;

		if ( Time.time < fShakeEndTime )
		{
			vShake = new Vector3( Random.Range( -fShakeAmplitude, fShakeAmplitude ), Random.Range( -fShakeAmplitude, fShakeAmplitude ), 0 );
		}

		transform.position += vShake;
	}


	private void Follow()
	{
		if ( bTransition )
		{
			vTargetOffset = Vector3.Lerp( vTargetOffset, vNewTargetOffset, fTransitionSpeed * Time.deltaTime );
			vLookOffset = Vector3.Lerp( vLookOffset, vNewLookOffset, fTransitionSpeed * Time.deltaTime );

			if ( ( vTargetOffset - vNewTargetOffset ).sqrMagnitude < 0.0001f && ( vLookOffset - vNewLookOffset ).sqrMagnitude < 0.0001f )
			{
				vTargetOffset = vNewTargetOffset;
				vLookOffset = vNewLookOffset;
				bTransition = false;
			}
		}

		if ( trsfTarget != null )
		{
			transform.position = Vector3.Lerp( transform.position, trsfTarget.position + vTargetOffset, fFollowSpeed * Time.deltaTime );
			transform.LookAt( trsfTarget.position + vLookOffset );
		}
	}


	/// <summary>
	/// Holds where SwitchCamera put it until the duration is over.
	/// </summary>
	private void Switched()
	{
		if ( Time.time >= fSwitchEndTime )
		{
			StateMethod = Follow;
		}
	}


	public void ChangeOffSet( Vector3 _vCameraOffSet, float _fSpeed, Vector3 _vTargetOffset )
	{
		vNewTargetOffset = _vCameraOffSet;
		vNewLookOffset = _vTargetOffset;
		fTransitionSpeed = _fSpeed;
		bTransition = true;
	}


	public void ShakeCamera( float _fAmplitude, float _fDuration )
	{
		fShakeAmplitude = _fAmplitude;
		fShakeEndTime = Time.time + _fDuration;
	}


	public void SwitchCamera( Transform _trsfPlace, float _fDuration )
	{
		transform.position = _trsfPlace.position;
		transform.rotation = _trsfPlace.rotation;
		vShake = Vector3.zero;
		fSwitchEndTime = Time.time + _fDuration;

		StateMethod = Switched;
	}
}
