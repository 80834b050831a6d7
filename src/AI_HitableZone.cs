/*
 * Boss weak point that takes damage only after SetHitable(true), plays hit sounds and particles,
 * and on losing all its life reports to the boss given through SetScriptBoss and can hide its
 * parent. While bIndicateVulnerability is set, LateUpdate blinks the parent's material between
 * white and red every frame. Start must run before the first hit, because it fetches the particle
 * store that TakeDamage uses.
 */
using UnityEngine;

public class AI_HitableZone : AI_GameElement
{
	//PUBLIC

	public int							iLife;

	public bool							bDestroyable;

	public bool							bIsMainHitable;

	public string						sSoundDestroy;

	public string						sSoundHit;

	public string						sSoundHitNoHittable;

	public GST_Particle.eParticles		eDestroyParticle;

	public GST_Particle.eParticles		eHitParticle;

	public GameObject[]					alsoDestroy;

	public bool							bIndicateVulnerability = true;


	//PRIVATE

	private bool						bHitable;

	private GST_Particle				scrptParticle;

	private AI_Boss						scrptBoss;

	private TWEAK_Sound					scrptSound;

	private Color						cVulnerabilityColor;

	private bool						bBlinkUp;

	/// <summary>
	/// Green and blue change by this much each LateUpdate, so a swing from 1 down to 0 takes 17
	/// frames.
	/// </summary>
	private float						fBlinkSpeed = 0.06f;


	//METHODS

	private void Start()
	{
		scrptSound = gameObject.GetComponent<TWEAK_Sound>();

		if ( scrptSound != null )
		{
			// Sounds are registered only when a TWEAK_Sound exists, and TakeDamage plays them only
			// then.
			scrptSound.CreateSoundInMap( gameObject, sSoundHit, false, 1.0f );
			scrptSound.CreateSoundInMap( gameObject, sSoundDestroy, false, 1.0f );
			scrptSound.CreateSoundInMap( gameObject, sSoundHitNoHittable, false, 1.0f );
		}

		scrptParticle = GST_StaticFunctions.GetVariableStore().scrptParticle;

		if ( bIndicateVulnerability )
		{
			SetUpVulnerability();
		}
	}


	private void SetUpVulnerability()
	{
		// Red stays at 1 throughout, and only green and blue blink, so the tint runs between white
		// and red.
		cVulnerabilityColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		bBlinkUp = false;

		if ( transform.parent.gameObject.renderer != null )
		{
			transform.parent.gameObject.renderer.material.color = cVulnerabilityColor;
		}
	}


	public override void TakeDamage( int _damage, Vector3 _damagePosition )
	{
		if ( bHitable )
		{
			iLife -= _damage;

			// Example: with iLife 3, a hit of 2 leaves 1 and plays the hit sound; a further hit of
			// 2 reaches -1 and destroys the zone.
			if ( iLife <= 0 )
			{
				if ( scrptSound != null )
				{
					scrptSound.PlaySoundOneShot( sSoundDestroy );
				}
				// SetScriptBoss must have been called before a lethal hit, because the boss is
				// used here without a check.
				scrptBoss.HittableZoneDestroyed( this );
				scrptParticle.CreateParticle( eDestroyParticle, _damagePosition );

				if ( bDestroyable )
				{
					transform.parent.renderer.enabled = false;
					// This zone is a child of that parent, so it is deactivated as well.
					transform.parent.gameObject.SetActiveRecursively( false );

					ParticleRenderer particleRenderer = transform.parent.GetComponent<ParticleRenderer>();
					if ( particleRenderer != null )
					{
						particleRenderer.enabled = false;
					}

					foreach ( GameObject go in alsoDestroy )
					{
						if ( go.renderer )
						{
							go.renderer.enabled = false;
						}

						if ( go.collider )
						{
							go.collider.enabled = false;
						}
					}

					Destroy( transform.parent.GetComponent<AI_Weapon>() );
				}

				// Once its collider is disabled, this zone no longer registers contacts.
				collider.enabled = false;
			}
			else
			{
				if ( scrptSound != null )
				{
					// A sound name that contains RAND is played through PlayRandomSound; any other
					// name is played once.
					if ( sSoundHit.Contains( "RAND" ) )
					{
						scrptSound.PlayRandomSound( sSoundHit );
					}
					else
					{
						scrptSound.PlaySoundOneShot( sSoundHit );
					}
				}

				scrptParticle.CreateParticle( eHitParticle, _damagePosition );
			}
		}
		else if ( scrptSound != null )
		{
			scrptSound.PlaySoundOneShot( sSoundHitNoHittable );
		}
	}


	public void LateUpdate()
	{
		if ( bIndicateVulnerability )
		{
			if ( bBlinkUp )
			{
				cVulnerabilityColor.g += fBlinkSpeed;
				cVulnerabilityColor.b += fBlinkSpeed;

				if ( cVulnerabilityColor.g > 1.0f )
				{
					cVulnerabilityColor.g = 1.0f;
					bBlinkUp = false;
				}
			}
			else
			{
				cVulnerabilityColor.g -= fBlinkSpeed;
				cVulnerabilityColor.b -= fBlinkSpeed;

				if ( cVulnerabilityColor.g < 0.0f )
				{
					cVulnerabilityColor.g = 0.0f;
					bBlinkUp = true;
				}
			}

			if ( transform.parent.gameObject.renderer != null )
			{
				transform.parent.gameObject.renderer.material.color = cVulnerabilityColor;
			}
		}
	}


	public void SetHitable( bool _b )
	{
		bHitable = _b;

		if ( !bHitable )
		{
			// Colours run from 0 to 1: back to white, and the blink goes on from there.
			cVulnerabilityColor.g = cVulnerabilityColor.b = 1.0f;
		}
	}


	public void SetScriptBoss( AI_Boss _scrptBoss )
	{
		scrptBoss = _scrptBoss;
	}
}
