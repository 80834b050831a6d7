/*
 * Points the shared camera at this transform for fDuration, then slides the camera by vEndOffset
 * over that time. For example, vEndOffset (0,0,10) with a duration of 2 gives 5 units per second.
 */
using UnityEngine;

public class TWEAK_CameraSwitcherMove : MonoBehaviour {
	
	public delegate void DelegateCameraSwitchActivated();
	
	public DelegateCameraSwitchActivated cameraSwitched;
	
	public float fDuration;
	
	private GST_VariableStore scrptVariableStore;
	
	#region Move
	
	public Vector3 vEndOffset;
	
	private delegate void FState();
	
	private FState StateMethod;
	
	private Vector3 vMoveStep;
	
	private float fEndTime;
	
	#endregion
	public void ActivateCameraSwitch () {
		scrptVariableStore = GST_StaticFunctions.GetVariableStore();
		scrptVariableStore.scrptCamera.SwitchCamera (transform, fDuration);
		
		vMoveStep = vEndOffset / fDuration;
		fEndTime = Time.time + fDuration;
		
		StateMethod = new FState(MoveCamera);
		
		ActivateCamera();
	}
	
	public void Update() {
	
		if(StateMethod != null) {
			StateMethod();
		}
	}
	
	/// <summary>
	/// The camera moves each frame until fDuration has passed, then stops.
	/// </summary>
	private void MoveCamera() {
		// Translate moves in the camera's local axes by default. Using smoothDeltaTime means the
		// total distance can differ slightly from vEndOffset.
		scrptVariableStore.camCamera.transform.Translate(vMoveStep * Time.smoothDeltaTime);
		if(Time.time >= fEndTime) {
			StateMethod = null;
		}
	}
	
	private void ActivateCamera() {
		if(cameraSwitched != null) {
			cameraSwitched.Invoke();
		}
	}
}
