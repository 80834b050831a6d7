/*
 * Activates every listed offset object, copies the first one's camera offset onto the camera's
 * target offset, then notifies subscribers.
 */
using UnityEngine;

public class TWEAK_CameraOffsetActivator : MonoBehaviour {

	public GameObject[] goCameraOffsets;
	
	public delegate void DelegateCameraOffsetChanged();
	
	public DelegateCameraOffsetChanged offsetChanged;
	
	public void ActivateCameraOffset() {
		
		foreach(GameObject go in goCameraOffsets) {
			go.SetActiveRecursively(true);
		}
		
		// Needs at least one entry, and the first must carry a TWEAK_CameraOffSet.
		GST_StaticFunctions.GetVariableStore().scrptCamera.vTargetOffset = goCameraOffsets[0].GetComponent<TWEAK_CameraOffSet>().vCameraOffSet;
		
		if(offsetChanged != null) {
			offsetChanged.Invoke();
		}
	}
}
