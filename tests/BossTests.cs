/*
 * Drives boss scripts through scripted scenes: each fact builds a boss GameObject with Animation,
 * TWEAK_Sound and AI_Boss, then adds hit zones, weapons or an event script through the helpers
 * below. It advances time with Frame and Run, then checks the Log text, the Bullets count and the
 * state of objects. Facts call Frame after setup and before acting. The stub's Destroy removes
 * objects at the end of the frame, so a Frame comes before each == null check on a dead boss.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	/// <summary>
	/// With no arguments sAnimations is an empty array. It is assigned after AddComponent has
	/// already passed the new AI_Boss to Scene.Wake, so only code that reads it later sees these
	/// names.
	/// </summary>
	private static GameObject BossObject( params string[] _tsAnimations )
	{
		GameObject goBoss = new GameObject( "Boss" );
		goBoss.AddComponent<Animation>();
		goBoss.AddComponent<TWEAK_Sound>();
		goBoss.AddComponent<AI_Boss>().sAnimations = _tsAnimations;
		return goBoss;
	}

	/// <summary>
	/// A zone of two lives under its own part, which carries the renderer.
	/// </summary>
	private static AI_HitableZone Zone( GameObject _goBoss, string _sName, bool _bMain )
	{
		// The zone's transform.parent is the part, which is how facts reach its renderer; the
		// sound names appear in Log as Sounds/hit, Sounds/destroy and Sounds/deny.
		GameObject goPart = Level.Child( _goBoss, _sName + "Part" );
		goPart.AddComponent<MeshRenderer>();
		GameObject goZone = Level.Child( goPart, _sName );
		goZone.AddComponent<SphereCollider>();
		goZone.AddComponent<TWEAK_Sound>();
		AI_HitableZone scrptZone = goZone.AddComponent<AI_HitableZone>();
		scrptZone.iLife = 2;
		scrptZone.bDestroyable = true;
		scrptZone.bIsMainHitable = _bMain;
		scrptZone.sSoundHit = "hit";
		scrptZone.sSoundDestroy = "destroy";
		scrptZone.sSoundHitNoHittable = "deny";
		return scrptZone;
	}

	private static void Kill( AI_HitableZone _scrptZone )
	{
		// Deals exactly the current life, so a hitable zone at 2 falls in one call; a zone not yet
		// hitable keeps its life, as the main zone does while other zones stand.
		_scrptZone.TakeDamage( _scrptZone.iLife, Vector3.zero );
	}

	/// <summary>
	/// Gives the event two weapons on this boss at identity rotation; Boss1_3 adds four more, which
	/// makes the six its rocket volley counts.
	/// </summary>
	private static T BossEvent<T>( GameObject _goBoss ) where T : TWEAK_BossEvent
	{
		T scrptEvent = _goBoss.AddComponent<T>();
		scrptEvent.scrptBoss = _goBoss.GetComponent<AI_Boss>();
		scrptEvent.scrptWeapon1 = Level.Weapon( _goBoss, Quaternion.identity );
		scrptEvent.scrptWeapon2 = Level.Weapon( _goBoss, Quaternion.identity );
		return scrptEvent;
	}

	/// <summary>
	/// Enemy weapons fire a volley at once, then every second until stopped; bullets live 2 s.
	/// </summary>
	private static void AssertWeaponsStartAndStop( System.Action _start, System.Action _stop )
	{
		_start();
		Run( 0.2f );
		Assert.Equal( 2, Bullets );
		_stop();
		Run( 1.5f );
		// At 1.7 s the first two bullets are still within their 2 s life, so an unchanged 2 shows
		// that no second volley came at the one-second mark.
		Assert.Equal( 2, Bullets );
	}


	[Fact]
	public void ZoneLosesLifeOnlyWhileHitableBlinksAndFallsAtZero()
	{
		GameObject goBoss = BossObject();
		AI_HitableZone scrptZone = Zone( goBoss, "Arm", false );
		AI_HitableZone scrptMain = Zone( goBoss, "Core", true );
		Renderer rdPart = scrptZone.transform.parent.renderer;
		Run( 0.2f );

		// With the arm standing, the main zone refuses the hit: its life stays 2, the deny sound
		// plays, and the arm's part turns red, with green at most 0.7.
		scrptMain.TakeDamage( 1, Vector3.zero );
		Assert.Equal( 2, scrptMain.iLife );
		Assert.Contains( "one shot Sounds/deny", Log );
		Assert.Equal( 1, rdPart.material.color.r );
		Assert.InRange( rdPart.material.color.g, 0, 0.7f );

		// One frame after becoming unhitable, the part is tinted blue.
		scrptZone.SetHitable( false );
		Frame();
		Assert.InRange( rdPart.material.color.b, 0.9f, 1 );
		scrptZone.SetHitable( true );

		// The first point of damage takes the life from 2 to 1 with the hit sound; the second
		// empties it, hiding the renderer, deactivating the part and disabling the collider.
		scrptZone.TakeDamage( 1, Vector3.zero );
		Assert.Equal( 1, scrptZone.iLife );
		Assert.Contains( "one shot Sounds/hit", Log );
		scrptZone.TakeDamage( 1, Vector3.zero );
		Assert.False( rdPart.enabled );
		Assert.False( rdPart.gameObject.active );
		Assert.False( scrptZone.collider.enabled );

		// With the arm gone, the main zone loses life, 2 to 1.
		scrptMain.TakeDamage( 1, Vector3.zero );
		Assert.Equal( 1, scrptMain.iLife );
	}

	[Fact]
	public void BossFightTurnsMainZoneHitableAfterTheOthersAndDiesWithIt()
	{
		GameObject goBoss = BossObject( "attack", "rest" );
		AI_Boss scrptBoss = goBoss.GetComponent<AI_Boss>();
		AI_HitableZone scrptA = Zone( goBoss, "A", false );
		AI_HitableZone scrptB = Zone( goBoss, "B", false );
		AI_HitableZone scrptMain = Zone( goBoss, "Core", true );
		int iMainActive = 0;
		int iDie = 0;
		scrptBoss.OnMainHitableActive += s => iMainActive++;
		scrptBoss.OnBossDie += s => iDie++;
		Run( 1.2f );
		Assert.True( Log.IndexOf( "animation attack" ) < Log.IndexOf( "animation rest" ) );

		// The main zone survives Kill while B stands: no OnMainHitableActive and its life is still
		// 2; killing B, the last other zone, raises that event once.
		Kill( scrptA );
		Kill( scrptMain );
		Assert.Equal( 0, iMainActive );
		Assert.Equal( 2, scrptMain.iLife );
		Kill( scrptB );
		Assert.Equal( 1, iMainActive );
		// The main zone's death fires OnBossDie once and clears bAlive; the boss object goes at
		// the end of the next frame.
		Kill( scrptMain );
		Assert.Equal( 1, iDie );
		Assert.False( scrptBoss.bAlive );
		Frame();
		Assert.True( goBoss == null );

		// This boss's only zone is the main one, with no renderer, sound or bDestroyable: it is
		// hitable from the start, and its death still ends the boss and disables the collider.
		GameObject goLone = BossObject();
		GameObject goCore = Level.Child( Level.Child( goLone, "Part" ), "Core" );
		goCore.AddComponent<SphereCollider>();
		AI_HitableZone scrptLone = goCore.AddComponent<AI_HitableZone>();
		scrptLone.iLife = 2;
		scrptLone.bIsMainHitable = true;
		Frame();
		scrptLone.TakeDamage( 1, Vector3.zero );
		Assert.Equal( 1, scrptLone.iLife );
		scrptLone.TakeDamage( 1, Vector3.zero );
		Assert.False( goLone.GetComponent<AI_Boss>().bAlive );
		Assert.False( scrptLone.collider.enabled );
	}

	[Fact]
	public void BossExplodesTenTimesThenBlastsShakesHidesAndEnds()
	{
		GameObject goBoss = BossObject();
		Renderer rdBoss = goBoss.AddComponent<MeshRenderer>();
		TWEAK_BossExplode scrptExplode = goBoss.AddComponent<TWEAK_BossExplode>();
		scrptExplode.eParticleBossDeath = GST_Particle.eParticles.SteamShort;
		scrptExplode.eParticleBossDeathFinal = GST_Particle.eParticles.BossSpark;
		scrptExplode.trsfExplodes = new Transform[] { Level.Child( goBoss, "Point" ).transform };
		scrptExplode.sSoundBossDeath = "blow";
		scrptExplode.sSoundBossDeathFinal = "blast";
		Frame();
		Vector3 vCamera = scrptCamera.transform.position;

		scrptExplode.StartExplode();
		// Ten blow sounds fit within 3.9 s with no blast and the boss still present; the blast
		// falls between 3.9 and 4.1 s, with a BossSpark, a moved camera, a hidden renderer and the
		// boss removed.
		Run( 3.9f );
		Assert.Equal( 10, Count( "one shot Sounds/blow" ) );
		Assert.Equal( 0, Count( "Sounds/blast" ) );
		Assert.True( goBoss != null );
		Run( 0.2f );
		Assert.Equal( 1, Count( "one shot Sounds/blast" ) );
		Assert.NotNull( Made( GST_Particle.eParticles.BossSpark ) );
		Assert.NotEqual( vCamera, scrptCamera.transform.position );
		Assert.False( rdBoss.enabled );
		Assert.True( goBoss == null );
	}

	private TWEAK_FlyingBossExplode FlyingBoss( out TWEAK_Boss2_1Event _scrptEvent )
	{
		GameObject goBoss = BossObject();
		_scrptEvent = BossEvent<TWEAK_Boss2_1Event>( goBoss );
		_scrptEvent.sSoundFlying = "fly";
		TWEAK_FlyingBossExplode scrptExplode = goBoss.AddComponent<TWEAK_FlyingBossExplode>();
		scrptExplode.animExplode = "explode";
		scrptExplode.trsfPointToGround = Level.Child( goBoss, "Ground" ).transform;
		scrptExplode.tweakBossEvent = _scrptEvent;
		scrptExplode.eParticleSmokeOnBoss = GST_Particle.eParticles.SteamShort;
		scrptExplode.eParticleBossDeath = GST_Particle.eParticles.BossSpark;
		scrptExplode.sSoundBossDeath = "blow";
		Frame();
		return scrptExplode;
	}

	[Fact]
	public void FlyingBossStopsFiringSmokesAndBlowsUpUntilItsAnimationEnds()
	{
		TWEAK_Boss2_1Event scrptEvent;
		TWEAK_FlyingBossExplode scrptExplode = FlyingBoss( out scrptEvent );

		// StartExplode at once makes emitting SteamShort smoke parented to the boss; firing after
		// it yields no bullets, stops the fly loop and cross-fades to explode.
		scrptExplode.StartExplode();
		GameObject goSmoke = Made( GST_Particle.eParticles.SteamShort );
		Assert.True( goSmoke.particleEmitter.emit );
		Assert.True( goSmoke.transform.parent == scrptExplode.transform );
		scrptEvent.MainFire();
		Run( 0.2f );
		Assert.Equal( 0, Bullets );
		Assert.Contains( "stop Sounds/fly", Log );
		Assert.Contains( "cross-fade to explode", Log );
		// At 0.7 s the smoke has stopped but the boss remains; by 1.7 s three blows have played
		// and the boss is gone, the smoke with it, since destroying a GameObject destroys its
		// children.
		Run( 0.5f );
		Assert.False( goSmoke.particleEmitter.emit );
		Assert.True( scrptExplode != null );
		Run( 1.0f );
		Assert.Equal( 3, Count( "one shot Sounds/blow" ) );
		Assert.True( scrptExplode == null );
		Assert.True( goSmoke == null );
	}

	[Fact]
	public void FlyingBossEndsAtTheGround()
	{
		TWEAK_Boss2_1Event scrptEvent;
		TWEAK_FlyingBossExplode scrptExplode = FlyingBoss( out scrptEvent );
		// A box collider on the Environment layer, half a unit below the ground point, ends the
		// fall early: one blow and the boss gone within 0.6 s, where without it the boss still
		// stood at 0.7 s.
		GameObject goGround = new GameObject( "Ground" );
		goGround.layer = LayerMask.NameToLayer( "Environment" );
		goGround.transform.position = new Vector3( 0, -0.5f, 0 );
		goGround.AddComponent<BoxCollider>();

		scrptExplode.StartExplode();
		Run( 0.6f );
		Assert.Equal( 1, Count( "one shot Sounds/blow" ) );
		Assert.True( scrptExplode == null );
	}

	[Fact]
	public void SixLeggedBossStepsWithDustAtTheLowestLegAndFiresItsTurrets()
	{
		GameObject goBoss = BossObject();
		TWEAK_Boss1_3Event scrptEvent = BossEvent<TWEAK_Boss1_3Event>( goBoss );
		scrptEvent.scrptWeapon3 = Level.Weapon( goBoss, Quaternion.identity );
		scrptEvent.scrptWeapon4 = Level.Weapon( goBoss, Quaternion.identity );
		scrptEvent.scrptWeapon5 = Level.Weapon( goBoss, Quaternion.identity );
		scrptEvent.scrptWeapon6 = Level.Weapon( goBoss, Quaternion.identity );
		scrptEvent.sSoundsFootStep = new string[] { "step0", "step1" };
		scrptEvent.sSoundLand = "land";
		scrptEvent.eParticleStep = GST_Particle.eParticles.SteamShort;
		Transform[] tLegs = new Transform[6];
		// Each leg stands at x equal to its index and y 1, except index 4, trsfLeg3L, at y -2,
		// which makes it the lowest.
		for ( int i = 0; i < 6; i++ )
		{
			tLegs[i] = Level.Child( goBoss, "Leg" + i ).transform;
			tLegs[i].position = new Vector3( i, i == 4 ? -2 : 1, 0 );
		}
		scrptEvent.trsfLeg1L = tLegs[0];
		scrptEvent.trsfLeg1R = tLegs[1];
		scrptEvent.trsfLeg2L = tLegs[2];
		scrptEvent.trsfLeg2R = tLegs[3];
		scrptEvent.trsfLeg3L = tLegs[4];
		scrptEvent.trsfLeg3R = tLegs[5];
		Frame();

		// After one frame of walking, one step0 sound plays and the dust sits exactly at leg 4,
		// the lowest.
		goBoss.SendMessage( "StartWalk", 4 );
		Frame();
		Assert.Equal( 1, Count( "one shot Sounds/step0" ) );
		Assert.Equal( tLegs[4].position, Made( GST_Particle.eParticles.SteamShort ).transform.position );
		// A second of walking gives 6 to 16 steps, with step1 among them.
		Run( 1 );
		Assert.InRange( Count( "one shot Sounds/step" ), 6, 16 );
		Assert.True( Count( "Sounds/step1" ) > 0 );
		goBoss.SendMessage( "StopWalk" );
		int iSteps = Count( "one shot Sounds/step" );
		Run( 0.5f );
		Assert.Equal( iSteps, Count( "one shot Sounds/step" ) );

		goBoss.SendMessage( "AllLegs" );
		Assert.Contains( "one shot Sounds/land", Log );
		// Shoot1L adds 1; ShootRocketAll adds one per weapon, six, to reach 7; ShootRandom with 3
		// adds 3 to reach 10.
		goBoss.SendMessage( "Shoot1L" );
		Assert.Equal( 1, Bullets );
		goBoss.SendMessage( "ShootRocketAll" );
		Assert.Equal( 7, Bullets );
		goBoss.SendMessage( "ShootRandom", 3 );
		Assert.Equal( 10, Bullets );
	}

	[Fact]
	public void FlyingBoss21TakesOffFliesAndNeverFiresAgainAfterStopFire()
	{
		TWEAK_Boss2_1Event scrptEvent = BossEvent<TWEAK_Boss2_1Event>( BossObject() );
		scrptEvent.sSoundTakeOff = "takeoff";
		scrptEvent.sSoundFlying = "fly";
		Frame();

		scrptEvent.TakeOff();
		scrptEvent.LaunchStationnaryFlight();
		Assert.Contains( "one shot Sounds/takeoff", Log );
		Assert.Contains( "play Sounds/fly (loop)", Log );
		AssertWeaponsStartAndStop( () => { scrptEvent.MainFire(); scrptEvent.SecondFire(); },
			() => { scrptEvent.StopMainFire(); scrptEvent.StopSecondFire(); } );
		// This brings time to 2.7 s after the first volley, past the 2 s bullet life, so the count
		// is back to 0 and any later bullet would come from fire after StopFire.
		Run( 1 );
		scrptEvent.StopFire();
		scrptEvent.MainFire();
		scrptEvent.SecondFire();
		Run( 0.3f );
		Assert.Equal( 0, Bullets );
	}

	[Fact]
	public void Boss22PassesByOnTheDiveAndStartsAndStopsBothWeapons()
	{
		TWEAK_Boss2_2Event scrptEvent = BossEvent<TWEAK_Boss2_2Event>( BossObject() );
		Frame();

		scrptEvent.DiveAttackFall();
		Assert.Contains( "one shot Sounds/planepass at 1.5", Log );
		AssertWeaponsStartAndStop( () => { scrptEvent.StartWeapon1(); scrptEvent.StartWeapon2(); },
			() => { scrptEvent.StopWeapon1(); scrptEvent.StopWeapon2(); } );
	}

	[Fact]
	public void Boss23FliesUntilItCrashesAndStartsAndStopsBothWeapons()
	{
		TWEAK_Boss2_3Event scrptEvent = BossEvent<TWEAK_Boss2_3Event>( BossObject() );
		scrptEvent.sSoundTakeOff = "takeoff";
		scrptEvent.sSoundFlying = "fly";
		Frame();

		scrptEvent.TakeOff();
		scrptEvent.LaunchStationnaryFlight();
		Assert.Contains( "one shot Sounds/takeoff", Log );
		Assert.Contains( "play Sounds/fly (loop)", Log );
		// Crash stops the fly loop, and the weapons still obey start and stop after it.
		scrptEvent.Crash();
		Assert.Contains( "stop Sounds/fly", Log );
		AssertWeaponsStartAndStop( () => { scrptEvent.StartWeapon1(); scrptEvent.StartWeapon2(); },
			() => { scrptEvent.StopWeapon1(); scrptEvent.StopWeapon2(); } );
	}

	[Fact]
	public void DrillBossSmokesAsTheDrillWeakensSwingsItsCannonAndLosesItsDrillAttacks()
	{
		GameObject goBoss = BossObject();
		TWEAK_Boss3_1Event scrptEvent = BossEvent<TWEAK_Boss3_1Event>( goBoss );
		// No field is given these children, so only their exact names tie them to the boss
		// scripts.
		GameObject goDrill = Level.Child( goBoss, "Excavatrice_drill01" );
		goDrill.AddComponent<MeshRenderer>();
		Level.Child( goBoss, "EyeRayBurst" );
		AI_HitableZone scrptDrillZone = Zone( goBoss, "HitableZoneDrill", false );
		scrptDrillZone.iLife = 10;
		scrptEvent.goCanon = Level.Child( goBoss, "Canon" );
		scrptEvent.peSmokeDrill = Level.Child( goBoss, "Smoke" ).AddComponent<ParticleEmitter>();
		scrptEvent.trsfSteam = new Transform[] { Level.Child( goBoss, "Steam" ).transform };
		scrptEvent.trsfDrillPoint = goDrill.transform;
		Frame();

		// Bringing the drill zone from 10 lives down to 3 makes the smoke's maxEmission read 8
		// after a frame.
		scrptDrillZone.TakeDamage( 7, Vector3.zero );
		Frame();
		Assert.Equal( 8, scrptEvent.peSmokeDrill.maxEmission );
		scrptEvent.StartWeapon1();
		Run( 0.4f );
		Assert.Contains( "one shot Sounds/BossClick0", Log );
		Assert.NotEqual( 0, scrptEvent.goCanon.transform.localRotation.eulerAngles.y );
		scrptEvent.DrillLoop();
		Assert.Contains( "play Sounds/BossDrillLoop (loop)", Log );
		scrptEvent.Steam();
		scrptEvent.ImpactWall();
		Assert.Equal( scrptEvent.trsfSteam[0].position, Made( GST_Particle.eParticles.SteamShort ).transform.position );
		Assert.NotNull( Made( GST_Particle.eParticles.BossSpark ) );

		// While the drill renderer shows, Attack1Start leaves the attack animation playing; once
		// it is hidden, the smoke drops to 0 within 0.1 s and Attack1Start stops the animation.
		goBoss.animation.Play( "attack" );
		scrptEvent.Attack1Start();
		Assert.True( goBoss.animation.isPlaying );
		scrptEvent.FallRocks();
		goDrill.renderer.enabled = false;
		Run( 0.1f );
		Assert.Equal( 0, scrptEvent.peSmokeDrill.maxEmission );
		scrptEvent.Attack1Start();
		Assert.False( goBoss.animation.isPlaying );
	}

	[Fact]
	public void DrillBossMotorSwitchesBetweenSlowAndFastAndRestartsAfterItsStop()
	{
		GameObject goBoss = BossObject();
		TWEAK_Boss3_1Event scrptEvent = BossEvent<TWEAK_Boss3_1Event>( goBoss );
		Level.Child( goBoss, "Excavatrice_drill01" ).AddComponent<MeshRenderer>();
		Level.Child( goBoss, "EyeRayBurst" );
		Zone( goBoss, "HitableZoneDrill", false );
		scrptEvent.goCanon = Level.Child( goBoss, "Canon" );
		scrptEvent.peSmokeDrill = goBoss.AddComponent<ParticleEmitter>();
		Frame();

		// Trace: Slow plays Slow, Fast plays Fast, the repeated Fast plays nothing, Stop, Fast
		// plays Fast again, Stop, Slow plays Slow; a repeat of the running speed is skipped and a
		// stop lets the next speed play.
		scrptEvent.MotorSlow();
		scrptEvent.MotorFast();
		scrptEvent.MotorFast();
		scrptEvent.MotorStop();
		scrptEvent.MotorFast();
		scrptEvent.MotorStop();
		scrptEvent.MotorSlow();
		string sPlays = string.Join( " ", Regex.Matches( Log, "play Sounds/BossMotorLoop(\\w+)" ).Select( m => m.Groups[1].Value ) );
		Assert.Equal( "Slow Fast Fast Slow", sPlays );
	}

	[Fact]
	public void DrillBoss2ShowsItsEyeAndDrillsSkipsOnceMainIsHitableAndStopsOnDeath()
	{
		GameObject goBoss = BossObject( "a", "b" );
		TWEAK_Boss3_2Event scrptEvent = BossEvent<TWEAK_Boss3_2Event>( goBoss );
		scrptEvent.goEyeRayBurst = Level.Child( goBoss, "Eye" );
		scrptEvent.goDrillParticles = new GameObject[4];
		for ( int i = 0; i < 4; i++ )
		{
			scrptEvent.goDrillParticles[i] = Level.Child( Level.Child( goBoss, "Drill" + i ), "Impact" );
		}
		AI_HitableZone scrptZone = Zone( goBoss, "Arm", false );
		AI_HitableZone scrptMain = Zone( goBoss, "Core", true );
		Frame();
		Assert.False( scrptEvent.goEyeRayBurst.active );

		scrptEvent.redEyeOn();
		Assert.True( scrptEvent.goEyeRayBurst.active );
		Assert.Contains( "play Sounds/CoohagFlyLoop", Log );
		// Drill 1's parent is deactivated, so its impact stays inactive while drill 0's shows.
		scrptEvent.goDrillParticles[1].transform.parent.gameObject.active = false;
		scrptEvent.ShowDrillParticle( 0 );
		scrptEvent.ShowDrillParticle( 1 );
		Assert.True( scrptEvent.goDrillParticles[0].active );
		Assert.False( scrptEvent.goDrillParticles[1].active );
		Assert.Contains( "play Sounds/BossStep3", Log );

		// skipAnim plays nothing while the arm stands; once the arm dies and the main zone is
		// hitable, it plays the second animation, b, once.
		scrptEvent.skipAnim();
		Assert.Equal( 0, Count( "animation b" ) );
		Kill( scrptZone );
		scrptEvent.skipAnim();
		Assert.Equal( 1, Count( "animation b" ) );
		// The main zone's death hides the eye and stops the fast motor loop.
		Kill( scrptMain );
		Assert.False( scrptEvent.goEyeRayBurst.active );
		Assert.Contains( "stop Sounds/BossMotorLoopFast", Log );
	}

	[Fact]
	public void FinalBossPlacesSolarPivotsKeepsItsSpawnsAndKillsThemWhenItDies()
	{
		GameObject goBoss = BossObject();
		TWEAK_Boss3_3Event scrptEvent = BossEvent<TWEAK_Boss3_3Event>( goBoss );
		Level.Child( goBoss, "SolarLaser" );
		for ( int i = 1; i <= 20; i++ )
		{
			Level.Child( goBoss, "SolarPivot" + i );
		}
		GameObject goEnemy = new GameObject( "Enemy" );
		goEnemy.AddComponent<AI_Biped>();
		TWEAK_Spawner scrptSpawner = Level.Child( goBoss, "Spawner" ).AddComponent<TWEAK_Spawner>();
		scrptSpawner.goEnemy = Host.MakePrefab( goEnemy );
		// Listing the same spawner twice makes SpawnEnemies create two enemies.
		scrptEvent.enemySpawners = new TWEAK_Spawner[] { scrptSpawner, scrptSpawner };
		Frame();

		// After one frame, SolarPivot6 sits near local (0, 2).
		Transform trsfPivot = GST_StaticFunctions.getChildByName( goBoss, "SolarPivot6" ).transform;
		Near( 0, trsfPivot.localPosition.x );
		Near( 2, trsfPivot.localPosition.y );
		Assert.Contains( "play Sounds/CoohagSpaceLoop (loop)", Log );
		scrptEvent.FlyLoop();
		Assert.Contains( "play Sounds/CoohagFlyLoop (loop)", Log );
		scrptEvent.StartBattleMusic();
		Assert.Contains( "play Music/battle (loop)", Log );

		scrptEvent.SpawnEnemies();
		Object[] tEnemies = Object.FindObjectsOfType( typeof( GST_LifeHandler ) );
		Assert.Equal( 2, tEnemies.Length );
		// One enemy is killed first; clearing bAlive then brings every spawned enemy, the dead one
		// included, to life 0 and stops the space loop.
		Frame();
		( (GST_LifeHandler)tEnemies[0] ).GetComponent<AI_Biped>().InstantKill();
		Frame();
		scrptEvent.scrptBoss.bAlive = false;
		Frame();
		foreach ( GST_LifeHandler scrptLife in tEnemies )
		{
			Assert.Equal( 0, scrptLife.iLife );
		}
		Assert.Contains( "stop Sounds/CoohagSpaceLoop", Log );
	}

	[Fact]
	public void PauseAnimationHoldsEveryStateForItsTime()
	{
		GameObject goBoss = BossObject();
		TWEAK_Boss2_2Event scrptEvent = BossEvent<TWEAK_Boss2_2Event>( goBoss );
		Frame();
		goBoss.animation.Play( "fly" );
		Run( 0.1f );

		// Paused 0.1 s into fly, the animation time holds near 0.1 through the next 0.4 s; at 0.6
		// s the pause has ended, speed is 1 again and time has passed 0.12.
		scrptEvent.PauseAnimation( 0.5f );
		Run( 0.4f );
		Near( 0.1f, goBoss.animation["fly"].time, 0.01f );
		Run( 0.2f );
		Assert.Equal( 1, goBoss.animation["fly"].speed );
		Assert.True( goBoss.animation["fly"].time > 0.12f );
	}
}
