/*
 * Shows a material fully opaque for fOpaqueDuration, fades its alpha to 0 over fFadeDuration, then
 * raises the done event and deactivates the object. evtFadeOutStart fires when the fade begins.
 * Start also resets Time.timeScale to 1.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class TWEAK_MaterialFadeOut : MonoBehaviour {
	
	
	public delegate void tweakHandler();
	public float fOpaqueDuration = 2.0f;
	public float fFadeDuration = 0.5f;
	
	private Color colMain;
	
	private float fOpaqueTimer;
	private float fFadeTimer;
	
	public delegate void FState();
	
	#region Def StateMachine
	
	protected FState StateMethod;
	private bool b1;
	
	#endregion
	
	public event tweakHandler evtFadeOutStart;
	public event tweakHandler evtFadeOutDone;
	
	public TWEAK_MaterialFadeOut(){
	}
	
	private void Start ()
	{
		Time.timeScale = 1;
		
		fOpaqueTimer = 0;
		fFadeTimer = 0;
		
		colMain = new Color(1,1,1,1);
		renderer.material.color = colMain;
		
		StateMethod = new FState(StayOpaque);
	}
	
	private void Update ()
	{
		if(StateMethod != null) {
			StateMethod();
		}
	}	
	
	private void StayOpaque() {
		if(fOpaqueTimer < fOpaqueDuration) {
			fOpaqueTimer += Time.deltaTime;
		}
		else {
			// The start event fires once, as the fade begins.
			if(evtFadeOutStart != null) {
				evtFadeOutStart();
			}
			
			fFadeTimer = 0;
			StateMethod = new FState(FadeOut);
		}
	}
	
	private void FadeOut() {
		if(fFadeTimer < fFadeDuration) {
			fFadeTimer += Time.deltaTime;
			
			// Linear fade: with a 0.5 s fade, after 0.25 s the alpha is 1 - 0.25 / 0.5 = 0.5.
			colMain.a = 1 - (fFadeTimer / fFadeDuration);
			renderer.material.color = colMain;
		}
		else {
			
			colMain.a = 0;
			renderer.material.color = colMain;
			
			// Exit runs on the frame after alpha reaches 0.
			StateMethod = new FState(Exit);
		}
	}
	
	private void Exit() {
		if(evtFadeOutDone != null) {
			evtFadeOutDone();
		}
		
		enabled = false;
		// Deactivating the object stops all further updates.
		gameObject.active = false;
	}
}
