using UnityEngine;

public delegate void BossEvent( object sender );

/// <summary>
/// A boss with its hitable zones below it: the other zones are hitable first; when they have all
/// fallen (at Start when there are none) the main zone turns hitable, and its fall kills the boss.
/// The fight plays its animations in turn.
/// </summary>
public class AI_Boss : MonoBehaviour
{
	//PUBLIC

	public bool					bAlive = true;

	public string[]				sAnimations;						// the fight, played in turn

	public event BossEvent		OnMainHitableActive;

	public event BossEvent		OnBossDie;


	//PRIVATE

	private AI_HitableZone		scrptMainZone;

	private int					iZonesLeft;

	private int					iCurrentAnim;


	//METHODS

	private void Start()
	{
		foreach ( AI_HitableZone scrptZone in GetComponentsInChildren<AI_HitableZone>() )
		{
			scrptZone.SetScriptBoss( this );
			scrptZone.SetHitable( !scrptZone.bIsMainHitable );

			if ( scrptZone.bIsMainHitable )
			{
				scrptMainZone = scrptZone;
			}
			else
			{
				iZonesLeft++;
			}
		}

		if ( iZonesLeft == 0 && scrptMainZone != null )
		{
			scrptMainZone.SetHitable( true );
		}

		if ( sAnimations.Length > 0 )
		{
			animation.Play( sAnimations[0] );
		}
	}


	private void Update()
	{
		if ( bAlive && sAnimations.Length > 0 && !animation.isPlaying )
		{
			nextAnim();
		}
	}


	public void nextAnim()
	{
		iCurrentAnim = ( iCurrentAnim + 1 ) % sAnimations.Length;
		animation.Play( sAnimations[iCurrentAnim] );
	}


	public void HittableZoneDestroyed( AI_HitableZone _scrptZone )
	{
		if ( _scrptZone == scrptMainZone )
		{
			Die();
		}
		else
		{
			iZonesLeft--;

			if ( iZonesLeft == 0 && scrptMainZone != null )
			{
				scrptMainZone.SetHitable( true );

				if ( OnMainHitableActive != null )
				{
					OnMainHitableActive( this );
				}
			}
		}
	}


	private void Die()
	{
		bAlive = false;

		if ( OnBossDie != null )
		{
			OnBossDie( this );
		}

		TWEAK_BossExplode scrptExplode = GetComponent<TWEAK_BossExplode>();

		if ( scrptExplode != null )
		{
			scrptExplode.StartExplode();
		}
		else
		{
			EndDie();
		}
	}


	/// <summary>
	/// Takes the dead boss out of the level.
	/// </summary>
	public void EndDie()
	{
		Destroy( gameObject );
	}
}
