/*
 * Tests the level props (switch, pickups, lift, platform, security camera and turret) with a
 * player placed at (0,-10,0). The props are built in code and triggered by faked trigger messages
 * or direct calls. They are checked through their transforms, events, bullet counts, and the
 * animation and sound lines they write to the log.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	private readonly AI_Biped	scrptPlayer;


	public LevelTests()
	{
		scrptPlayer = Level.Player( new Vector3( 0, -10, 0 ) );
	}

	private static AI_Interuptor Switch()
	{
		GameObject goSwitch = new GameObject( "Switch" );
		// The Animation and TWEAK_Sound components give the switch a way to report its animation
		// and sound names, which the tests then read from the log.
		goSwitch.AddComponent<Animation>();
		goSwitch.AddComponent<TWEAK_Sound>();
		return goSwitch.AddComponent<AI_Interuptor>();
	}


	[Fact]
	public void SwitchAnimatesAndTellsItsListenerOnlyWhileOn()
	{
		AI_Interuptor scrptSwitch = Switch();
		int iCalls = 0;
		scrptSwitch.interruptorActivated += () => iCalls++;
		Frame();
		Assert.Contains( "Switch: animation idle_off", Log );

		// Touched while off, the switch makes no listener call and plays one deny sound.
		Touch( scrptSwitch, null );
		Assert.Equal( 0, iCalls );
		Assert.Equal( 1, Count( "play Sounds/interruptor_deny" ) );
		// Activation plus the accepted touch leave two access sounds in the log.
		scrptSwitch.ActivateInterruptor();
		Frame();
		Assert.Contains( "animation turn_on", Log );
		Touch( scrptSwitch, null );
		Assert.Equal( 1, iCalls );
		Assert.Equal( 2, Count( "play Sounds/interruptor_access" ) );

		// Switching off plays turn_off and a second deny sound.
		scrptSwitch.DeactivateInterruptor();
		Frame();
		Assert.Contains( "animation turn_off", Log );
		Assert.Equal( 2, Count( "play Sounds/interruptor_deny" ) );

		scrptSwitch.ActivateInterruptor();
		// With bIsBlueAfterActivate, the first accepted touch plays turn_activated and leaves the
		// switch off. The next touch calls nobody and, unlike a plain off switch, adds no deny
		// sound.
		scrptSwitch.bIsBlueAfterActivate = true;
		Touch( scrptSwitch, null );
		Frame();
		Assert.Contains( "animation turn_activated", Log );
		Assert.False( scrptSwitch.bIsOn );
		Touch( scrptSwitch, null );
		Assert.Equal( 2, iCalls );
		Assert.Equal( 2, Count( "play Sounds/interruptor_deny" ) );
	}

	[Fact]
	public void ItemBobsSpinsIsTakenByThePlayerWithSoundAndParticleAndGoes()
	{
		AI_Item scrptItem = Level.Pickup<AI_Item>( Vector3.up );
		// The item touches itself, a collider that is not the player, so it keeps bobbing and
		// spinning. After 0.5 s it sits at y 0.85, down from 1, and has turned 4.5 degrees.
		Touch( scrptItem, scrptItem );
		Run( 0.5f );
		Near( 0.85f, scrptItem.transform.position.y );
		Near( 4.5f, scrptItem.transform.rotation.eulerAngles.y );

		// The player's touch hides the item, disables its collider, plays the found sound and
		// spawns a BossSpark particle.
		Touch( scrptItem, scrptPlayer );
		Assert.False( scrptItem.renderer.enabled );
		Assert.False( scrptItem.collider.enabled );
		Assert.Contains( "AI_Item: play Sounds/item_found", Log );
		Assert.NotNull( Made( GST_Particle.eParticles.BossSpark ) );
		// The item lingers to about 2 s and is then destroyed.
		Run( 1.9f );
		Assert.NotNull( scrptItem.GetComponent<TWEAK_Sound>() );
		Run( 0.2f );
		Assert.True( scrptItem == null );
	}

	[Fact]
	public void RepoppingItemComesBackAfterItsInterval()
	{
		AI_Item scrptItem = Level.Pickup<AI_Item>( Vector3.up );
		scrptItem.bRepop = true;
		scrptItem.fRepopSecondsInterval = 1;
		// A second item, not flying and on the ground, shows that repop works the same without the
		// bobbing.
		AI_Item scrptGround = Level.Pickup<AI_Item>( Vector3.zero );
		scrptGround.bRepop = true;
		scrptGround.bFlying = false;
		scrptGround.fRepopSecondsInterval = 1;
		Frame();

		Touch( scrptItem, scrptPlayer );
		Touch( scrptGround, scrptPlayer );
		// Both items stay hidden at 0.9 s and are back, visible and touchable, by 1.1 s, after the
		// 1 s interval.
		Run( 0.9f );
		Assert.False( scrptItem.renderer.enabled || scrptGround.renderer.enabled );
		Run( 0.2f );
		Assert.True( scrptItem.renderer.enabled && scrptItem.collider.enabled );
		Assert.True( scrptGround.renderer.enabled && scrptGround.collider.enabled );
	}

	private AI_Lift Lift( out AI_LiftButton[] _tButtons )
	{
		AI_Lift scrptLift = new GameObject( "Lift" ).AddComponent<AI_Lift>();
		scrptLift.gameObject.AddComponent<TWEAK_Sound>();
		scrptLift.scrptInterruptor = Switch();
		// The switch starts on, so the first touch already moves the lift.
		scrptLift.scrptInterruptor.bIsOn = true;
		scrptLift.fSpeed = 4;
		_tButtons = new AI_LiftButton[3];
		for ( int i = 0; i < 3; i++ )
		{
			_tButtons[i] = new GameObject( "Floor" + i ).AddComponent<AI_LiftButton>();
			// Floors sit at y 0, 4 and 8. At speed 4 one floor takes 1 s, inside each 1.2 s wait.
			_tButtons[i].transform.position = new Vector3( 0, 4 * i, 0 );
		}
		scrptLift.tscrptLiftButtons = _tButtons;
		Frame();
		return scrptLift;
	}

	[Fact]
	public void LiftSwitchMovesItFloorByFloorAndButtonsCallIt()
	{
		AI_LiftButton[] tButtons;
		AI_Lift scrptLift = Lift( out tButtons );
		int iReached = 0;
		tButtons[2].floorReached += () => iReached++;

		// Each touch moves the lift one floor: up to the top, down to the bottom and up again. So
		// the top floor's event fires only once.
		float[] tHeights = { 4, 8, 4, 0, 4 };
		foreach ( float fHeight in tHeights )
		{
			Touch( scrptLift.scrptInterruptor, null );
			Run( 1.2f );
			Near( fHeight, scrptLift.transform.position.y, 0.15f );
		}
		Assert.Equal( 1, iReached );
		Assert.Contains( "Lift: play Sounds/lift (loop)", Log );
		Assert.Contains( "Lift: play Sounds/lift_stop", Log );

		tButtons[0].CallLift();
		Run( 1.2f );
		Near( 0, scrptLift.transform.position.y, 0.15f );

		// At speed 18 the lift still stops at the called floor instead of passing it.
		scrptLift.fSpeed = 18;
		tButtons[1].CallLift();
		Run( 1.2f );
		Near( 4, scrptLift.transform.position.y, 0.15f );
	}

	[Fact]
	public void LockedFloorTurnsTheSwitchOffUntilUnlockedAndAPlayerUnderneathSendsItBack()
	{
		AI_LiftButton[] tButtons;
		AI_Lift scrptLift = Lift( out tButtons );
		tButtons[2].bLockLiftAtThisFloor = true;

		// Calling the lift to a locked floor turns the switch off after a frame, and unlocking
		// turns it back on. The 2.2 s wait lets the lift finish the 8-unit climb.
		tButtons[2].CallLift();
		Frame();
		Assert.False( scrptLift.scrptInterruptor.bIsOn );
		tButtons[2].UnlockThisFloor();
		Assert.True( scrptLift.scrptInterruptor.bIsOn );
		Run( 2.2f );

		// Only 1.2 s of the 2 s trip down passes before the player appears underneath. The lift
		// then turns back and settles at y 4.
		tButtons[0].CallLift();
		Run( 1.2f );
		AI_LiftPlayerDetector scrptDetector = new GameObject( "Detector" ).AddComponent<AI_LiftPlayerDetector>();
		scrptDetector.scrptLift = scrptLift;
		Touch( scrptDetector, scrptPlayer );
		Run( 2.2f );
		Near( 4, scrptLift.transform.position.y, 0.15f );

		// Called down again, the lift reaches y 0 within 1 s. A player in the detector then no
		// longer moves it.
		tButtons[0].CallLift();
		Run( 1.2f );
		Touch( scrptDetector, scrptPlayer );
		Run( 1.2f );
		Near( 0, scrptLift.transform.position.y, 0.15f );
	}

	[Fact]
	public void PlayerRidesThePlatformWhileInside()
	{
		AI_LiftTrigger scrptPlatform = new GameObject( "Platform" ).AddComponent<AI_LiftTrigger>();

		// While the player is inside, moving the platform up 3 carries the player from y -10 to
		// -7. After the player leaves, it is unparented and stays put.
		Touch( scrptPlatform, scrptPlayer );
		scrptPlatform.transform.position = new Vector3( 0, 3, 0 );
		Assert.Equal( new Vector3( 0, -7, 0 ), scrptPlayer.transform.position );
		Touch( scrptPlatform, scrptPlayer, "OnTriggerExit" );
		Assert.True( scrptPlayer.transform.parent == null );
		scrptPlatform.transform.position = Vector3.zero;
		Assert.Equal( new Vector3( 0, -7, 0 ), scrptPlayer.transform.position );
	}

	[Fact]
	public void SecurityCameraSweepsFollowsThePlayerAndRaisesTheAlarmOnce()
	{
		GameObject goCamera = new GameObject( "SecurityCamera" );
		goCamera.transform.position = new Vector3( 5, -10, 0 );
		// The camera faces -x with +z up. The sweep is measured as the angle between the back of
		// the camera and +x in the x-y plane.
		goCamera.transform.rotation = Quaternion.LookRotation( Vector3.left, Vector3.forward );
		AI_SecurityCamera scrptCamera = goCamera.AddComponent<AI_SecurityCamera>();
		scrptCamera.fTriggerRadius = 6;
		scrptCamera.fSweepSpeed = 90;
		scrptCamera.iSweepRange = 45;
		scrptCamera.fLookAtSpeed = 5;
		scrptCamera.fSpotTime = 0.5f;
		scrptCamera.fAngleDetection = 10;
		int iAlarms = 0;
		scrptCamera.triggerActivated += () => iAlarms++;

		float fMaxAngle = 0;
		// The loop runs at least 90 frames, then continues while the angle is under 45. At 90
		// degrees a second, each frame turns 3 degrees, so the maximum lands at most one step past
		// 45.
		for ( int i = 0; i < 90 || Vector2.Angle( -goCamera.transform.forward, Vector3.right ) < 45; i++ )
		{
			Frame();
			fMaxAngle = System.Math.Max( Vector2.Angle( -goCamera.transform.forward, Vector3.right ), fMaxAngle );
		}
		Assert.InRange( fMaxAngle, 40, 48 );

		// The player enters as the sweep stands one step past its limit.
		scrptPlayer.transform.position = new Vector3( 0, -9, 0 );
		Touch( scrptCamera, scrptPlayer );
		// At 0.4 s the 0.5 s spot time has not run out, and a non-player leaving does not clear
		// the spotting.
		Run( 0.4f );
		Touch( scrptCamera, new GameObject( "Crate" ).AddComponent<SphereCollider>(), "OnTriggerExit" );
		Assert.Equal( 0, iAlarms );
		// The alarm fires once, and then the script and its trigger sphere are removed.
		Run( 1.5f );
		Assert.Equal( 1, iAlarms );
		Assert.True( scrptCamera == null );
		Assert.Null( goCamera.GetComponent<SphereCollider>() );
	}

	[Fact]
	public void TurretSeesPastItsBodyFiresOnThePlayerStopsWhenItLeavesDiesAndGoes()
	{
		AI_Turret1 scrptTurret = Level.Turret( new Vector3( 3, -7, 0 ) );
		scrptTurret.gameObject.layer = LayerMask.NameToLayer( "Environment" );
		// The turret's own sphere collider on the Environment layer surrounds it, so any ray from
		// the turret starts inside that body. The test expects it to fire anyway.
		scrptTurret.gameObject.AddComponent<SphereCollider>();
		AI_Item scrptOther = Level.Pickup<AI_Item>( Vector3.zero );
		Frame();

		// An object that enters first is not a target. The first shot comes between 0.4 s and 1 s
		// after the player enters.
		Touch( scrptTurret.trsfPlacer, scrptOther );
		Touch( scrptTurret.trsfPlacer, scrptPlayer );
		Run( 0.4f );
		Assert.Equal( 0, Bullets );
		Run( 0.6f );
		Assert.Equal( 1, Bullets );
		// The other object leaving does not stop the firing on the player.
		Touch( scrptTurret.trsfPlacer, scrptOther, "OnTriggerExit" );
		Run( 1 );
		Assert.Equal( 2, Bullets );
		AI_Bullet scrptBullet = (AI_Bullet)Object.FindObjectOfType( typeof( AI_Bullet ) );
		// The hit takes the player to 2 lives and hides its second armour set.
		Touch( scrptBullet, scrptPlayer );
		Assert.Equal( 2, scrptPlayer.GetComponent<GST_LifeHandler>().iLife );
		Assert.False( scrptPlayer.GetComponent<GST_ArmorManager>().goArmor2[0].active );

		// Once the player leaves, the turret stops, and within 2.1 s no bullet is left flying.
		Touch( scrptTurret.trsfPlacer, scrptPlayer, "OnTriggerExit" );
		Run( 2.1f );
		Assert.Equal( 0, Bullets );

		Touch( scrptTurret.trsfPlacer, scrptPlayer );
		Run( 1 );
		scrptTurret.TakeDamage( 1, Vector3.zero );
		Assert.Contains( "one shot Sounds/turret_hit", Log );
		// The second hit kills the turret: die sound, renderer hidden, weapon disabled. Even with
		// the weapon re-enabled by hand, no bullet is left when the turret is destroyed, and none
		// appear in the 2 s after.
		scrptTurret.TakeDamage( 1, Vector3.zero );
		Assert.Contains( "one shot Sounds/turret_die", Log );
		Assert.False( scrptTurret.renderer.enabled );
		Assert.False( scrptTurret.scrptWeapon.enabled );
		scrptTurret.scrptWeapon.enabled = true;
		Run( 2.1f );
		Assert.True( scrptTurret == null );
		Assert.Equal( 0, Bullets );
		Run( 2 );
		Assert.Equal( 0, Bullets );
	}
}
