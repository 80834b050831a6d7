/*
 * Points the shared camera at this transform for fDuration, then raises cameraSwitched and
 * destroys this object. This happens right away when fTimeBeforeActivation is 0, otherwise after
 * that many seconds.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_CameraSwitcher : MonoBehaviour {
	
	public delegate void DelegateCameraSwitchActivated();
	
	public DelegateCameraSwitchActivated cameraSwitched;
	
	public float fDuration;
	public float fTimeBeforeActivation;
	
	private GST_VariableStore scrptVariableStore;
	
	public void ActivateCameraSwitch () {
		scrptVariableStore = GST_StaticFunctions.GetVariableStore();
		scrptVariableStore.scrptCamera.SwitchCamera (transform, fDuration);
		
		if(fTimeBeforeActivation == 0) {
			ActivateCamera();
		}
		else {
			StartCoroutine(DelayActivation());
		}
	}
	
	private void ActivateCamera() {
		Debug.Log("ActivateCamera");
		
		if(cameraSwitched != null) {
			cameraSwitched.Invoke();
		}
		
		// Destroying the object makes the switch a one-shot.
		Destroy(gameObject);
	}
	
	private IEnumerator DelayActivation() {
		yield return new WaitForSeconds(fTimeBeforeActivation);
		
		ActivateCamera();
	}
}
