/*
 * Builds a small level, then after each of 90 frames sends OnTriggerEnter with the player's
 * collider to whatever is near the player: pickups within 1 unit, the turret's placer within its
 * trigger radius, and bullets within 0.7. It logs the position every half second and each change
 * of life.
 */
using UnityEngine;

/// <summary>
/// The start: a small level built in code, run for three seconds with the stick held right. The
/// host delivers the triggers as physics would, and the game logs what it does.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Level.Camera();
		Level.Store();
		AI_Biped scrptPlayer = Level.Player( Vector3.zero );
		Collider colPlayer = scrptPlayer.collider;
		AI_Item scrptItem = Level.Pickup<AI_Item>( new Vector3( 2, 0.5f, 0 ) );
		AI_Secret scrptSecret = Level.Pickup<AI_Secret>( new Vector3( 4, 0.5f, 0 ) );
		AI_Turret1 scrptTurret = Level.Turret( new Vector3( 10, 0.5f, 0 ) );
		GST_HeroLifeHandler scrptLife = scrptPlayer.GetComponent<GST_HeroLifeHandler>();
		bool bTurretTriggered = false;
		int iLife = scrptLife.iLife;

		Host.SetAxis( "Horizontal", 1 );

		// Each frame is 1/30 s, and Host.Frame runs the scripts first, so the distance checks
		// below use this frame's positions.
		for ( int iFrame = 0; iFrame < 90; iFrame++ )
		{
			Host.Frame( 1.0f / 30 );
			Vector3 vPlayer = scrptPlayer.transform.position;

			if ( iFrame % 15 == 0 )
			{
				Debug.Log( "Player walks, at " + vPlayer );
			}

			foreach ( AI_Item scrptPickup in new AI_Item[] { scrptItem, scrptSecret } )
			{
				// A pickup gets the message again on every frame it stays within 1 unit while its
				// collider is still enabled.
				if ( scrptPickup != null && scrptPickup.collider.enabled && Vector3.Distance( scrptPickup.transform.position, vPlayer ) < 1 )
				{
					scrptPickup.gameObject.SendMessage( "OnTriggerEnter", colPlayer );
				}
			}

			// The flag lets the turret get only one message in the whole run, even while the
			// player stays inside its radius.
			if ( !bTurretTriggered && Vector3.Distance( scrptTurret.trsfPlacer.position, vPlayer ) < scrptTurret.fTriggerRadius )
			{
				bTurretTriggered = true;
				scrptTurret.trsfPlacer.gameObject.SendMessage( "OnTriggerEnter", colPlayer );
			}

			foreach ( AI_Bullet scrptBullet in Object.FindObjectsOfType( typeof( AI_Bullet ) ) )
			{
				if ( Vector3.Distance( scrptBullet.transform.position, vPlayer ) < 0.7f )
				{
					scrptBullet.gameObject.SendMessage( "OnTriggerEnter", colPlayer );
				}
			}

			// iLife holds the last value seen, so each change is logged once, on the frame it
			// happens.
			if ( scrptLife.iLife != iLife )
			{
				iLife = scrptLife.iLife;
				Debug.Log( "Player hit by the turret's fire, life " + iLife );
			}
		}

		Debug.Log( "Player at " + scrptPlayer.transform.position + ", life " + scrptLife.iLife + ", item " + ( scrptItem != null ? "still in the level" : "gone" ) );
	}
}
