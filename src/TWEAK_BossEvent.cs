/*
 * Base for boss event scripts. Start fetches the shared variable store and particle manager, and
 * calls the InitSounds hook only when a TWEAK_Sound sits on the same object. PauseAnimation
 * freezes every animation state and starts a coroutine that restores the speed after the given
 * number of seconds.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_BossEvent : MonoBehaviour {

	protected TWEAK_Sound scrptSound;
	
	public AI_Boss scrptBoss;
	public AI_Weapon scrptWeapon1;
	public AI_Weapon scrptWeapon2;
	
	protected GST_VariableStore scrptVariableStore;
	protected GST_Particle gstParticle;
	
	protected float fOldSpeed;
	protected float fResumeTime;
	
	public TWEAK_BossEvent() { }
	// Use this for initialization
	public virtual void Start () {
		scrptVariableStore = GST_StaticFunctions.GetVariableStore();
		gstParticle = scrptVariableStore.scrptParticle;
		
		scrptSound = gameObject.GetComponent<TWEAK_Sound>();
		if(scrptSound != null) {
			InitSounds();
		}
	}
	
	protected virtual void InitSounds() {
		
	}
	
	public void PauseAnimation(float fSeconds) {
		fResumeTime = fSeconds;
		foreach(AnimationState asTmp in animation) {
			// Only one speed is kept, so after the pause every state resumes at the last state's
			// speed.
			fOldSpeed = asTmp.speed;
			asTmp.speed = 0;
		}
		StartCoroutine("ResumeAnimation");
	}
	
	protected IEnumerator ResumeAnimation() {
		yield return new WaitForSeconds(fResumeTime);	
		
		foreach(AnimationState asTmp in animation) {
			asTmp.speed = fOldSpeed;
		}
	}
	
	public virtual void StopFire() {  }
	public virtual void StopSounds() {  }
}
