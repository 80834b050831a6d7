/*
 * Tests the player on its own. Input through the host's fake axes and buttons moves, turns,
 * crouches and fires it. Ladders, secrets, armour, death zones and the level end act on it through
 * faked trigger messages. Outcomes are read from its position, CurrentState, life, bullet count,
 * the store's game record and the log.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	private readonly AI_Biped	scrptPlayer;


	public PlayerTests()
	{
		scrptPlayer = Level.Player( Vector3.zero );
	}

	private int Life
	{
		// Reads the lives from the hero life handler on the player.
		get { return scrptPlayer.GetComponent<GST_HeroLifeHandler>().iLife; }
	}


	[Fact]
	public void InputWalksTurnsCrouchesAndFiresThePlayer()
	{
		Frame();
		Host.SetAxis( "Horizontal", 1 );
		Run( 1 );
		// A full push gives 3 units in 1 s. A full push back undoes half of that in 0.5 s and
		// turns the player round.
		Near( 3, scrptPlayer.transform.position.x );
		Assert.True( scrptPlayer.IsFaceToFront );

		Host.SetAxis( "Horizontal", -1 );
		Run( 0.5f );
		Near( 1.5f, scrptPlayer.transform.position.x );
		Assert.False( scrptPlayer.IsFaceToFront );

		// A 0.3 push turns the player to face front without moving it.
		Host.SetAxis( "Horizontal", 0.3f );
		Run( 0.5f );
		Near( 1.5f, scrptPlayer.transform.position.x );
		Assert.True( scrptPlayer.IsFaceToFront );

		// Holding down puts the player in state 2. Holding fire for 0.5 s then gives one bullet.
		Host.SetAxis( "Vertical", -1 );
		Frame();
		Assert.Equal( 2, scrptPlayer.CurrentState );
		Host.SetButton( "Fire1", true );
		Run( 0.5f );
		Assert.Equal( 1, Bullets );
	}

	[Fact]
	public void DeactivatedOrDeadPlayerTakesNoControlButLetsGoOfTheTrigger()
	{
		Run( 0.2f );
		Host.SetButton( "Fire1", true );
		Frame();
		// While switched off, the player ignores movement but still sees the trigger released. So
		// pressing again once it is back on fires, for two bullets in all.
		scrptPlayer.EnabledBiped( false );
		Host.SetButton( "Fire1", false );
		Host.SetAxis( "Horizontal", 1 );
		Run( 0.5f );
		Assert.Equal( 0, scrptPlayer.transform.position.x );

		Host.SetAxis( "Horizontal", 0 );
		Host.SetButton( "Fire1", true );
		scrptPlayer.EnabledBiped( true );
		Frame();
		Assert.Equal( 2, Bullets );

		// With a burst weapon, switching the player off mid-burst stops it, so only one more
		// bullet appears.
		scrptPlayer.scrptWeapon.bBurstWeapon = true;
		Host.SetButton( "Fire1", false );
		Run( 0.3f );
		Host.SetButton( "Fire1", true );
		Frame();
		scrptPlayer.EnabledBiped( false );
		Host.SetButton( "Fire1", false );
		Run( 0.6f );
		Assert.Equal( 3, Bullets );

		scrptPlayer.EnabledBiped( true );
		// A dead player takes no movement either.
		scrptPlayer.InstantKill();
		Host.SetAxis( "Horizontal", 1 );
		Run( 0.5f );
		Assert.Equal( 0, scrptPlayer.transform.position.x );
		Assert.Equal( 0, Life );
	}

	[Fact]
	public void LadderLetsTheActivePlayerClimbFasterWithTurboUntilItLeaves()
	{
		GameObject goLadder = new GameObject( "Ladder" );
		goLadder.AddComponent<MeshRenderer>();
		AI_Ladder scrptLadder = goLadder.AddComponent<AI_Ladder>();
		Frame();

		// With Action and up held, the player climbs (state 6) and reaches y 0.93 after 0.5 s.
		Touch( scrptLadder, scrptPlayer );
		Host.SetButton( "Action", true );
		Host.SetAxis( "Vertical", 1 );
		Run( 0.5f );
		Assert.Equal( 6, scrptPlayer.CurrentState );
		Near( 0.93f, scrptPlayer.transform.position.y );
		// Releasing Action for one frame and pressing it again climbs faster: about 2 more units
		// in the next 0.5 s.
		Host.SetButton( "Action", false );
		Frame();
		Host.SetButton( "Action", true );
		Run( 0.5f );
		Near( 2.93f, scrptPlayer.transform.position.y, 0.15f );

		// Leaving the ladder ends the climb.
		Touch( scrptLadder, scrptPlayer, "OnTriggerExit" );
		Assert.Equal( 0, scrptPlayer.CurrentState );

		// Once seen, the ladder's texture scrolls, reaching an offset of 0.5 after 0.5 s.
		goLadder.SendMessage( "OnBecameVisible" );
		Run( 0.5f );
		Near( 0.5f, goLadder.renderer.material.GetTextureOffset( "_MainTex" ).y );
	}

	[Fact]
	public void LadderIgnoresAnInactivePlayerAndForgetsADeadOne()
	{
		AI_Ladder scrptLadder = new GameObject( "Ladder" ).AddComponent<AI_Ladder>();
		AI_Biped scrptOther = Level.Player( Vector3.zero );
		Frame();
		// A touch while the player is inactive leaves the ladder unclaimed, so a later Action does
		// not climb.
		scrptPlayer.bIsActivated = false;
		Touch( scrptLadder, scrptPlayer );
		scrptPlayer.bIsActivated = true;
		scrptPlayer.Action();
		Assert.Equal( 0, scrptPlayer.CurrentState );

		Touch( scrptLadder, scrptPlayer );
		scrptPlayer.Action();
		Assert.Equal( 6, scrptPlayer.CurrentState );
		// Another player leaving does not take the ladder from the one on it.
		Touch( scrptLadder, scrptOther, "OnTriggerExit" );
		Assert.Equal( 6, scrptPlayer.CurrentState );
		// Once the climber dies, the ladder accepts the other player.
		scrptPlayer.InstantKill();
		Frame();
		Touch( scrptLadder, scrptOther );
		scrptOther.Action();
		Assert.Equal( 6, scrptOther.CurrentState );
	}

	[Fact]
	public void SecretCountsAndShowsFoundOfTotal()
	{
		AI_Secret scrptSecret = Level.Pickup<AI_Secret>( Vector3.one );
		Level.Pickup<AI_Secret>( Vector3.zero );
		Frame();

		// One of two secrets is found, and the message gives found and total.
		Touch( scrptSecret, scrptPlayer );
		Assert.Equal( "Secret found: 1 of 2", scrptStore.scrptGame.getGame().sMessage );
		Assert.False( scrptSecret.renderer.enabled );
	}

	[Fact]
	public void ArmourShowsSetsByLivesWithParticlesAndTheHudCount()
	{
		GST_ArmorManager scrptArmor = scrptPlayer.GetComponent<GST_ArmorManager>();
		Frame();
		// At start, armour sets 1 and 2 show, the HUD count is 2, and a BossSpark is made.
		Assert.True( scrptArmor.goArmor1[0].active && scrptArmor.goArmor2[0].active );
		Assert.False( scrptArmor.goArmor3[0].active );
		Assert.Equal( 2, scrptStore.scrptGame.getGame().iArmorCount );
		Assert.NotNull( Made( GST_Particle.eParticles.BossSpark ) );

		// One hit hides set 2, lowers the count to 1 and makes a SteamShort.
		scrptPlayer.TakeDamage( 1, Vector3.zero );
		Assert.True( scrptArmor.goArmor1[0].active );
		Assert.False( scrptArmor.goArmor2[0].active );
		Assert.Equal( 1, scrptStore.scrptGame.getGame().iArmorCount );
		Assert.NotNull( Made( GST_Particle.eParticles.SteamShort ) );

		// UpdateArmor(5) shows set 3. UpdateArmor(1) hides even set 1, and the count falls to 0.
		scrptArmor.UpdateArmor( 5 );
		Assert.True( scrptArmor.goArmor3[0].active );
		scrptArmor.UpdateArmor( 1 );
		Assert.False( scrptArmor.goArmor1[0].active );
		Assert.Equal( 0, scrptStore.scrptGame.getGame().iArmorCount );
	}

	[Fact]
	public void DeathZoneKillsOrHurtsThePlayerAndShowsItsSmoke()
	{
		TWEAK_DeathZone scrptDeadly = new GameObject( "Zone" ).AddComponent<TWEAK_DeathZone>();
		scrptDeadly.gameObject.AddComponent<BoxCollider>();
		scrptDeadly.gameObject.AddComponent<TWEAK_Sound>();
		scrptDeadly.eParticleSmoke = GST_Particle.eParticles.SteamShort;
		TWEAK_DeathZone scrptHurting = new GameObject( "Zone" ).AddComponent<TWEAK_DeathZone>();
		scrptHurting.bDeadlyZone = false;
		Frame();
		// The deadly zone makes its smoke particle once it has started.
		Assert.NotNull( Made( GST_Particle.eParticles.SteamShort ) );

		// With bDeadlyZone off, the zone takes one life. The deadly zone takes them all and plays
		// the impact sound.
		Touch( scrptHurting, scrptPlayer );
		Assert.Equal( 2, Life );
		Touch( scrptDeadly, scrptPlayer );
		Assert.Equal( 0, Life );
		Assert.Contains( "one shot Sounds/impact_bzz", Log );
	}

	[Fact]
	public void LevelEndLoadsTheNextLevel()
	{
		GameObject goEnd = new GameObject( "End" );
		TWEAK_EndLevelCollider scrptEnd = goEnd.AddComponent<TWEAK_EndLevelCollider>();
		scrptStore.scrptGame.sNextLevel = "Level2";
		Frame();
		// The end trigger adds its own sphere collider at start.
		Assert.NotNull( goEnd.GetComponent<SphereCollider>() );

		Touch( scrptEnd, scrptPlayer );
		Assert.Equal( "Level2", Application.loadedLevelName );
	}
}
