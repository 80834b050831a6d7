/*
 * Plays a boss death sequence. StartExplode resets the burst counter and starts BlowUp, which
 * spawns one explosion at a random point, waits 0.4 s and restarts itself until ten bursts are
 * done. At 0.4 s each, the final blast comes about 4 s after the start. FinalBlowUp then hides
 * every child renderer and hands control back to AI_Boss.EndDie.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_BossExplode : MonoBehaviour {
	
	private GST_VariableStore scrptVariableStore;
	private GST_Particle scrptParticles;
	private TWEAK_Sound scrptSound;
	
	public GST_Particle.eParticles eParticleBossDeath;
	public GST_Particle.eParticles eParticleBossDeathFinal;
	public Transform [] trsfExplodes;
	
	public string sSoundBossDeath;
	public string sSoundBossDeathFinal;
	
	private int iBlowsDone;
	private int iBlowsTotal = 10;
	
	// Use this for initialization
	protected void Start () {
		scrptVariableStore = GST_StaticFunctions.GetVariableStore();
		scrptParticles = scrptVariableStore.scrptParticle;
	
		scrptSound = gameObject.GetComponent<TWEAK_Sound>();
		if(scrptSound) {
			scrptSound.CreateSoundInMap(gameObject, sSoundBossDeath, false, 1);
			scrptSound.CreateSoundInMap(gameObject, sSoundBossDeathFinal, false, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public virtual void StartExplode() {
		iBlowsDone =0;
		StartCoroutine("BlowUp");
	}
	
	protected virtual IEnumerator BlowUp() {
		DoBlowUp();
		yield return new WaitForSeconds(0.4f);
		
		++iBlowsDone;
		if(iBlowsDone < iBlowsTotal) {
			StartCoroutine("BlowUp");
		}
		else {
			FinalBlowUp();
		}
	}
	
	protected void DoBlowUp() {
		if(eParticleBossDeath != GST_Particle.eParticles.NONE) {
			if(trsfExplodes.Length > 0) {
				// Random.Range with integers excludes the upper bound, so the index stays between
				// 0 and Length - 1.
				scrptParticles.CreateParticle(eParticleBossDeath, trsfExplodes[Random.Range(0, trsfExplodes.Length)].position);
			}
			
			if(scrptSound) {
				scrptSound.PlaySoundOneShot(sSoundBossDeath);
			}			
		}
	}
	
	protected virtual void FinalBlowUp() {
		// When no final particle is set, the sound and camera shake are skipped too, but the
		// renderers are still hidden and EndDie still runs.
		if(eParticleBossDeathFinal != GST_Particle.eParticles.NONE) {
			if(trsfExplodes.Length > 0) {
				scrptParticles.CreateParticle(eParticleBossDeathFinal, trsfExplodes[0].position);
			}
			
			if(scrptSound) {
				scrptSound.PlaySoundOneShot(sSoundBossDeathFinal);
			}
			
			scrptVariableStore.scrptCamera.ShakeCamera(0.5f,1);
		}
		
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}
		
		// Needs an AI_Boss component on this same object.
		gameObject.GetComponent<AI_Boss>().EndDie();
	}
}
