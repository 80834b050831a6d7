/*
 * A trigger that kills or hurts the player. Start registers the hit sound and can spawn a smoke
 * particle at the zone. Entry by an object tagged Player either kills the player or deals 1
 * damage, then plays the sound. The smoke is shown or hidden with this component, but only while
 * its collider is enabled.
 */
using UnityEngine;

public class TWEAK_DeathZone : MonoBehaviour {

	protected TWEAK_Sound scrptSound;
	public bool bDeadlyZone = true;
	public string sSoundHit = "impact_bzz";
	
	public GST_Particle.eParticles eParticleSmoke;
	protected GST_Particle gstParticle;
	protected GameObject goParticleSmoke;
	
	// Use this for initialization
	protected void Start () {
		scrptSound = gameObject.GetComponent<TWEAK_Sound>();
		// An empty sound name skips registration.
		if(scrptSound != null && sSoundHit != string.Empty) {
			scrptSound.CreateSoundInMap(gameObject, sSoundHit, false, 1);
		}
		
		gstParticle = GST_StaticFunctions.GetVariableStore().scrptParticle;
		if(eParticleSmoke != GST_Particle.eParticles.NONE) {
			goParticleSmoke = gstParticle.CreateParticle(eParticleSmoke, transform.position);
		}
	}
	
	protected void OnTriggerEnter(Collider _other)
	{	
		if(_other == null) {
			Debug.LogWarning("TWEAK_DeathZone::OnTriggerEnter NULL parameter");
		}
		
		if (_other.tag == "Player") 
		{
			AI_Biped scrptPlayer = GST_StaticFunctions.GetVariableStore().scrptPlayer;
			
			if(bDeadlyZone) {
				scrptPlayer.GetComponent<GST_HeroLifeHandler>().Die();
			}
			else {
				scrptPlayer.TakeDamage(1, scrptPlayer.transform.position);
			}
			
			if(scrptSound != null)
			{
				scrptSound.PlaySoundOneShot(sSoundHit);
			}
		}
	}
	
	protected void OnEnable() {
		// OnEnable runs before Start the first time, when the smoke does not exist yet, so nothing
		// happens on that call.
		if(goParticleSmoke && collider.enabled) {
			goParticleSmoke.SetActiveRecursively(true);
		}
	}
	
	protected void OnDisable() {
		if(goParticleSmoke && collider.enabled) {
			goParticleSmoke.SetActiveRecursively(false);
		}
	}
}
