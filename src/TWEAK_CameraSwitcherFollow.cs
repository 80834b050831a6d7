/*
 * A delegate state machine, driven from Update, that points the camera at another target for
 * fDuration. Activation saves the camera's target and offset before replacing them. The player
 * biped is disabled from the next frame until the reset, which restores the saved values,
 * re-enables the player and destroys this object.
 */
using UnityEngine;

public class TWEAK_CameraSwitcherFollow : MonoBehaviour {
	
	public delegate void DelegateCameraSwitchFollowActivated();
	
	public DelegateCameraSwitchFollowActivated cameraSwitchedFollow;
	
	public float fDuration;
	
	private GST_VariableStore scrptVariableStore;
	private GST_CameraFollow scrptCamera;
	
	public Transform trsfFollowTarget;
	public Vector3 vFollowOffset;
	
	public Vector3[] vFollowOffsetChanges;
	public float[] vFollowOffsetChangesTime;
	private float fCurrentTime;
	
	private delegate void FState();
	
	private FState StateMethod;
	private int iCurrentIndex;
	
	private Transform trsfTargetBackup;
	private Vector3 vOffsetBackup;
		
	public void ActivateCameraSwitchFollow () {
		scrptVariableStore = GST_StaticFunctions.GetVariableStore();
		scrptCamera = scrptVariableStore.scrptCamera;
		
		vOffsetBackup = scrptCamera.vTargetOffset;
		trsfTargetBackup = scrptCamera.trsfTarget;
		
		scrptCamera.trsfTarget = trsfFollowTarget;
		scrptCamera.vTargetOffset = vFollowOffset;
		
		// EnterFollow runs on the next Update rather than right away.
		StateMethod = new FState(EnterFollow);
		
		ActivateCamera();
	}
	
	private void EnterFollow() {
		
		fCurrentTime = 0;
		iCurrentIndex = 0;
		
		scrptVariableStore.scrptPlayer.EnabledBiped(false);
		
		StateMethod = new FState(Follow);
	}
	
	private void Follow() {
		
		fCurrentTime += Time.deltaTime;
		
		if(fCurrentTime > fDuration) {
			StateMethod = new FState(ResetCamera);
		}
		else {
			// Only as many changes as the shorter array holds are used. At most one is applied per
			// frame, in index order. For example, with times {1, 3} and duration 5, the first
			// offset applies at 1 s, the second at 3 s, and the camera resets after 5 s.
			if(iCurrentIndex < vFollowOffsetChangesTime.Length && iCurrentIndex < vFollowOffsetChanges.Length &&
				fCurrentTime >= vFollowOffsetChangesTime[iCurrentIndex]) {
				
				scrptCamera.vTargetOffset = vFollowOffsetChanges[iCurrentIndex];
				++iCurrentIndex;
			}
		}
	}
	
	private void ResetCamera() {
		
		// Idle is set before Destroy, so any frame before removal does nothing.
		StateMethod = new FState(Idle);
		
		scrptCamera.vTargetOffset = vOffsetBackup;
		scrptCamera.trsfTarget = trsfTargetBackup;
		
		scrptVariableStore.scrptPlayer.EnabledBiped(true);
		
		Destroy(gameObject);
	}
	
	private void Idle() { }
	
	void Update () {
	
		if(StateMethod != null) {
			StateMethod();
		}
	}
	
	private void ActivateCamera() {
		if(cameraSwitchedFollow != null) {
			cameraSwitchedFollow.Invoke();
		}
	}
}
