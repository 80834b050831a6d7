/*
 * When a collider enters, this passes its camera offset, speed and target offset to the entering
 * object's relayer, if it has one.
 */
using UnityEngine;

public class TWEAK_CameraOffSet : MonoBehaviour {
	
	public Vector3 vTargetOffset = Vector3.up;
	public Vector3 vCameraOffSet;
	public float fTransitionSpeed;
	
	public bool bDestroyAfterUse;
	
	public void OnTriggerEnter(Collider other) {
		if(other == null) {
			Debug.LogWarning("TWEAK_CameraOffSet::OnTriggerEnter NULL parameter");
		}
		
		TWEAK_CameraOffSetRelayer relayer=other.gameObject.GetComponent<TWEAK_CameraOffSetRelayer>();
		if(relayer != null)
		{
			relayer.ChangeOffSet(vCameraOffSet,fTransitionSpeed,vTargetOffset);
		}
		
		// Self-destruction happens whether or not a relayer was found.
		if(bDestroyAfterUse) {
			Destroy(gameObject);
		}
	}
}
