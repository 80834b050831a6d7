/*
 * Forwards offset changes to the camera follow script. SetScriptCameraFollow must be called before
 * ChangeOffSet.
 */
using UnityEngine;

public class TWEAK_CameraOffSetRelayer : MonoBehaviour {

	private GST_CameraFollow scrptCameraFollow;
	
	public void SetScriptCameraFollow(GST_CameraFollow _scrptCameraFollow)
	{
		scrptCameraFollow = _scrptCameraFollow;
	}
	
	public void ChangeOffSet (Vector3 _vCameraOffSet, float _fSpeedTransition, Vector3 _vTargetOffset)
	{
		scrptCameraFollow.ChangeOffSet(_vCameraOffSet,_fSpeedTransition,_vTargetOffset);
	}
	
}
