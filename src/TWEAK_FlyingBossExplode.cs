/*
 * Two-phase death for a flying boss. The first StartExplode call stops the boss firing, spawns a
 * pre-death blast and a smoke trail attached to the boss, and after 0.1 s stops the sounds and
 * cross-fades to the explode animation. It then sets iNeedBaseExplode so the second call runs the
 * base burst loop. This BlowUp ignores the burst count and ends on animation progress or ground
 * contact instead.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_FlyingBossExplode : TWEAK_BossExplode {
	
	public string animExplode;
	public Transform trsfPointToGround;
	
	public TWEAK_BossEvent tweakBossEvent;
	public GST_Particle.eParticles eParticleExplosionBeforeDeath;
	public GST_Particle.eParticles eParticleSmokeOnBoss;
	
	private int iEnvironmentLayer;
	
	private AnimationState stateAnimExplode;
	private GameObject goSmokeParticle;
	private GST_Particle scrptParticle;
	
	//track that explosion is not start
	//this numbe is inscreased after done the start method
	private int iNeedBaseExplode;
	
	private bool bCanDie;
		
	// Use this for initialization
	private void Start () {
		// Keeps the base setup of sounds and the particle store.
		base.Start();
		iEnvironmentLayer = LayerMask.NameToLayer("Environment");
		stateAnimExplode = animation[animExplode];
		
		scrptParticle = GST_StaticFunctions.GetVariableStore().scrptParticle;
		
		iNeedBaseExplode = 0;
	}
	
	public override void StartExplode () {
		if (iNeedBaseExplode == 1)
		{
			base.StartExplode ();
		}
		else 
		{
			tweakBossEvent.StopFire();
		 
		 	if(eParticleExplosionBeforeDeath != GST_Particle.eParticles.NONE) {
				scrptParticle.CreateParticle(eParticleExplosionBeforeDeath, transform.position);
			}
			
			if(eParticleSmokeOnBoss != GST_Particle.eParticles.NONE) {
				goSmokeParticle = scrptParticle.CreateParticle(eParticleSmokeOnBoss, transform.position);
				print(goSmokeParticle.name);
				goSmokeParticle.particleEmitter.emit = true;
				goSmokeParticle.transform.parent = transform;
			}
			
			StartCoroutine("DoExplode");	
		}
	}
	
	protected IEnumerator DoExplode () {
		yield return new WaitForSeconds(0.1f);
		
		
		tweakBossEvent.StopSounds();
		animation.CrossFade(animExplode,1.0f);
		
		iNeedBaseExplode = 1;
		StartExplode();
	}
	
	protected override IEnumerator BlowUp(){
		
		DoBlowUp();
		yield return new WaitForSeconds(0.4f);
		
		// Smoke emission stops once the explode animation is at least 40% through.
		if(stateAnimExplode.normalizedTime >= 0.4f && goSmokeParticle != null) {
			goSmokeParticle.particleEmitter.emit = false;
		}
		
		// The sequence ends at 90% of the animation, or when ground lies within 1 unit below
		// trsfPointToGround. It also ends when the animation time reads exactly 0 on any pass
		// after the first, which bCanDie marks.
		if(stateAnimExplode.normalizedTime >= 0.9f || IsTouchingTheGround() || (stateAnimExplode.normalizedTime == 0.0f && bCanDie)) {
			FinalBlowUp();
		}
		else {
			StartCoroutine("BlowUp");
			bCanDie = true;
		}
	}
	
	protected override void FinalBlowUp() {
		// The attached smoke must go before the renderers are hidden and EndDie runs.
		if(goSmokeParticle != null) {
			Destroy(goSmokeParticle);
		}
		
		base.FinalBlowUp();
	}
	
	private bool IsTouchingTheGround() {
		if(Physics.Raycast(trsfPointToGround.position,Vector3.down, 1.0f, 1 << iEnvironmentLayer)) {
			return true;
		}
		

		return false;
	}
	
}
