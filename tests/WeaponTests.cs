/*
 * Tests AI_Weapon firing, ammunition, trigger handling and circle fire, and the TWEAK_Sound map.
 * The weapon has two mounts, one at the origin and one a unit up. Bullets are counted as the
 * active AI_Bullet objects in the scene, so pooled bullets that are switched off do not count.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
	private readonly AI_Weapon	scrptWeapon;


	/// <summary>
	/// An unlimited weapon with two mounts, one unit apart, firing along +z, ready to fire.
	/// </summary>
	public WeaponTests()
	{
		scrptWeapon = Level.Weapon( new GameObject( "Ship" ), Quaternion.identity );
		// The second mount sits one unit above the first, so its bullets start at Vector3.up.
		GameObject goMount = Level.Child( scrptWeapon.gameObject, "Mount2" );
		goMount.transform.localPosition = Vector3.up;
		scrptWeapon.eEnumBullets = new GST_PoolManager.eObjectInPool[] { GST_PoolManager.eObjectInPool.Bullet, GST_PoolManager.eObjectInPool.Bullet };
		scrptWeapon.trsfBulletPositions = new Transform[] { scrptWeapon.trsfBulletPositions[0], goMount.transform };
		// The sphere collider lets the weapon's own object be touched by a bullet in the volley
		// test.
		scrptWeapon.gameObject.AddComponent<SphereCollider>();
		Run( 0.2f );
	}

	private static AI_Bullet[] Flying()
	{
		// FindObjectsOfType skips inactive objects, so bullets switched off and back in the pool
		// drop out.
		return System.Array.ConvertAll( Object.FindObjectsOfType( typeof( AI_Bullet ) ), o => (AI_Bullet)o );
	}


	[Fact]
	public void VolleyLeavesEachMountAndBulletsFlyHurtWhatTheyHitAndGoBackToThePool()
	{
		AI_Biped scrptTarget = Level.Player( new Vector3( 0, 0, 5 ) );
		scrptWeapon.FireOnce( 20 );
		AI_Bullet[] tBullets = Flying();
		Assert.Equal( 2, tBullets.Length );
		// Each mount fires one bullet, and the second bullet starts at the second mount.
		Assert.Equal( Vector3.up, tBullets[1].transform.position );
		Assert.Equal( LayerMask.NameToLayer( "BulletEnemy" ), tBullets[0].gameObject.layer );
		Run( 0.5f );
		Near( 5, tBullets[0].transform.position.z );

		// A bullet touching its own ship stays active. One touching the target costs the target a
		// life and goes off.
		Touch( tBullets[1], scrptWeapon );
		Assert.True( tBullets[1].gameObject.active );
		Touch( tBullets[0], scrptTarget );
		Assert.Equal( 2, scrptTarget.GetComponent<GST_LifeHandler>().iLife );
		Assert.False( tBullets[0].gameObject.active );
		// By 2.1 s no bullet is left flying.
		Run( 1.6f );
		Assert.Equal( 0, Bullets );

		// The next volley reuses the same two objects, reset to their mounts.
		scrptWeapon.FireOnce( 20 );
		Assert.True( tBullets[0].gameObject.active && tBullets[1].gameObject.active );
		Assert.Equal( Vector3.zero, tBullets[0].transform.position );
	}

	[Fact]
	public void WeaponReloadsAtItsRateTheEnemyRateOnLayer20AndStopsWhenAmmoRunsOut()
	{
		// With three rounds, Fire returns 1 when it fires. In 1 s the weapon fires all three
		// volleys, 3 × 2 mounts = 6 bullets. After that Fire returns -1 and FireOnce adds none.
		scrptWeapon.iNbMunition = 3;
		scrptWeapon.iInitialNbMunition = 3;
		Assert.Equal( 1, scrptWeapon.Fire( true, 0 ) );
		Run( 1 );
		Assert.Equal( 6, Bullets );
		Assert.Equal( 0, scrptWeapon.iNbMunition );
		Assert.Equal( -1, scrptWeapon.Fire( true, 0 ) );
		scrptWeapon.FireOnce( 0 );
		Assert.Equal( 6, Bullets );

		// A second weapon on a new object fires at its own, slower rate, only 2 bullets in 1.5 s,
		// and its ammo stays at -1.
		AI_Weapon scrptEnemy = Level.Weapon( new GameObject( "Enemy" ), Quaternion.identity );
		Run( 0.1f );
		scrptEnemy.Fire( true, 20 );
		Run( 1.5f );
		Assert.Equal( 2, Bullets );
		Assert.Equal( -1, scrptEnemy.iNbMunition );
	}

	[Fact]
	public void PlayerShotsNeedTheTriggerReleasedAndTheLockTimeButBurstKeepsFiring()
	{
		// Holding the trigger fires once. While it stays held, Fire returns 0 and fires nothing
		// more, even 0.3 s later.
		scrptWeapon.Fire( true, 10, false );
		Assert.Equal( 2, Bullets );
		Assert.Equal( 0, scrptWeapon.Fire( true, 10, false ) );
		Run( 0.3f );
		Assert.Equal( 2, Bullets );
		// Releasing and pressing fires again. An immediate second release and press is refused
		// within the lock time.
		scrptWeapon.Fire( false, 10, false );
		scrptWeapon.Fire( true, 10, false );
		Assert.Equal( 4, Bullets );
		scrptWeapon.Fire( false, 10, false );
		Assert.Equal( 0, scrptWeapon.Fire( true, 10, false ) );
		Assert.Equal( 4, Bullets );

		// A burst weapon keeps firing while held: 8 to 10 bullets after 0.5 s.
		scrptWeapon.bBurstWeapon = true;
		Run( 0.3f );
		scrptWeapon.Fire( true, 10, false );
		Run( 0.5f );
		Assert.InRange( Bullets, 8, 10 );
	}

	[Fact]
	public void CircleFireGoesMountByMount()
	{
		// With bCircleFire, each FireOnce uses one mount in turn: first, second, then first again.
		scrptWeapon.bCircleFire = true;
		for ( int i = 0; i < 3; i++ )
		{
			scrptWeapon.FireOnce( 20 );
		}
		AI_Bullet[] tBullets = Flying();
		Assert.Equal( 3, tBullets.Length );
		Assert.Equal( Vector3.zero, tBullets[0].transform.position );
		Assert.Equal( Vector3.up, tBullets[1].transform.position );
		Assert.Equal( Vector3.zero, tBullets[2].transform.position );
	}

	[Fact]
	public void SoundMapPlaysByNamePicksAtRandomAmongAPrefixAndRemovesItself()
	{
		TWEAK_Sound scrptSound = new GameObject( "Sounds" ).AddComponent<TWEAK_Sound>();
		AudioSource asLoop = scrptSound.CreateSoundInMap( scrptSound.gameObject, "engine", true, 0.5f );
		scrptSound.CreateSoundInMap( scrptSound.gameObject, "hit_a" );
		scrptSound.CreateSoundInMap( scrptSound.gameObject, "hit_b" );
		// The clip name carries the Sounds/ prefix.
		Assert.Equal( "Sounds/engine", asLoop.clip.name );

		scrptSound.PlaySound( "engine" );
		Assert.True( asLoop.isPlaying && asLoop.loop );
		scrptSound.PlaySoundOneShot( "engine", 2 );
		Assert.Contains( "one shot Sounds/engine at 1", Log );
		// Ten random picks among the "hit_" sounds must use both. The fixed seed keeps the split
		// the same on each run.
		for ( int i = 0; i < 10; i++ )
		{
			scrptSound.PlayRandomSound( "hit_" );
		}
		Assert.Equal( 10, Count( "one shot Sounds/hit_a" ) + Count( "one shot Sounds/hit_b" ) );
		Assert.True( Count( "one shot Sounds/hit_a" ) > 0 && Count( "one shot Sounds/hit_b" ) > 0 );

		// DestroyScript stops the loop and removes the AudioSource, and the component is gone
		// after the next frame.
		scrptSound.DestroyScript();
		Frame();
		Assert.False( asLoop.isPlaying );
		Assert.Null( scrptSound.gameObject.GetComponent<AudioSource>() );
		Assert.True( scrptSound == null );
	}
}
