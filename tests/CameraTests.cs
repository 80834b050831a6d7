/*
 * Exercises the camera zone scripts against the shared follow camera from the base class. Each
 * test builds a zone in code and triggers it by a direct call or a faked trigger message. It then
 * steps frames with Run and reads the camera transform, the RenderSettings fog, event counters or
 * the log. Every test starts with a player at the origin that has already lived one frame.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	private readonly AI_Biped	scrptPlayer;


	public CameraTests()
	{
		scrptPlayer = Level.Player( Vector3.zero );
		// One frame lets the new player and camera run their first update before the test body
		// touches them.
		Frame();
	}


	[Fact]
	public void EnvironmentBoxPutsTwoBoxesAtTheScreenEdgeAndItsMirrorAndMovesThem()
	{
		GameObject goBox = new GameObject( "Environment" );
		goBox.layer = LayerMask.NameToLayer( "Water" );
		goBox.transform.position = new Vector3( 0, 2, 0 );
		BoxCollider colBox = goBox.AddComponent<BoxCollider>();
		colBox.size = new Vector3( 100, 10, 2 );
		// The expected edge positions, ±7.91 here and ±15.6 later, hold for this view direction
		// together with the camera positions used below.
		scrptCamera.transform.rotation = Quaternion.identity;
		TWEAK_CameraEnvironnementBox scrptBox = goBox.AddComponent<TWEAK_CameraEnvironnementBox>();

		// GetComponentsInChildren still returns the object's own collider although it gets
		// disabled, since only inactive objects are skipped. So index 0 is the original box, and 1
		// and 2 are the two the script made.
		Transform[] tBoxes = System.Array.ConvertAll( goBox.GetComponentsInChildren<BoxCollider>(), c => c.transform );
		Assert.Equal( 3, tBoxes.Length );
		Assert.False( colBox.enabled );
		Near( 7.91f, tBoxes[1].position.x );
		Near( -7.91f, tBoxes[2].position.x );
		// The box is 2 deep and centred on z 0, so its front face, where the edge boxes are
		// expected, is at z -1.
		Near( -1, tBoxes[1].position.z );

		// Pulling the camera back to z -20 widens what it sees, so after the update the edge boxes
		// move out from ±7.91 to ±15.6.
		scrptCamera.transform.position = new Vector3( 0, 2, -20 );
		scrptBox.UpdateColliderPosition();
		Near( 15.6f, tBoxes[1].position.x );
		Near( -15.6f, tBoxes[2].position.x );
		Assert.False( colBox.enabled );

		// The second box is created far above and only then moved, so its edge boxes must be
		// placed by UpdateColliderPosition. The count of 3 also shows that the update adds no
		// further boxes.
		GameObject goLate = new GameObject( "Late" );
		goLate.layer = goBox.layer;
		goLate.transform.position = new Vector3( 0, 100, 0 );
		goLate.AddComponent<BoxCollider>().size = colBox.size;
		TWEAK_CameraEnvironnementBox scrptLate = goLate.AddComponent<TWEAK_CameraEnvironnementBox>();
		goLate.transform.position = goBox.transform.position;
		scrptLate.UpdateColliderPosition();
		Assert.Equal( 3, goLate.GetComponentsInChildren<BoxCollider>().Length );
		Assert.False( goLate.collider.enabled );
	}

	[Fact]
	public void FogZoneSetsTheFogAtOnceOrBlended()
	{
		TWEAK_CameraFog scrptFog = new GameObject( "Fog" ).AddComponent<TWEAK_CameraFog>();
		scrptFog.cFogColor = new Color( 1, 0, 0 );
		scrptFog.fFogEndDistance = 50;
		// A white, far fog comes first, so both the instant change and the blended change are
		// visible.
		RenderSettings.fogColor = Color.white;
		RenderSettings.fogEndDistance = 150;

		// Without bInterpolate, one touch sets the fog at once: red has green 0, and the end
		// distance drops to 50.
		Touch( scrptFog, scrptPlayer );
		Assert.Equal( 0, RenderSettings.fogColor.g );
		Assert.Equal( 50, RenderSettings.fogEndDistance );

		// Reset the distance so the blend starts again from 150.
		RenderSettings.fogEndDistance = 150;
		scrptFog.bInterpolate = true;
		scrptFog.fInterpolateSpeed = 2;
		Touch( scrptFog, scrptPlayer );
		// 0.2 s at speed 2 is 0.4 of the way from 150 to 50, hence about 110. By 0.7 s the blend
		// has finished exactly at 50.
		Run( 0.2f );
		Near( 110, RenderSettings.fogEndDistance, 1 );
		Run( 0.5f );
		Assert.Equal( 50, RenderSettings.fogEndDistance );
	}

	[Fact]
	public void OffsetZoneBlendsTheCameraOffsetsAndTheActivatorShowsItsZones()
	{
		TWEAK_CameraOffSet scrptOffset = new GameObject( "Offset" ).AddComponent<TWEAK_CameraOffSet>();
		scrptOffset.vCameraOffSet = new Vector3( 0, 5, -20 );
		scrptOffset.vTargetOffset = new Vector3( 0, 2, 0 );
		scrptOffset.fTransitionSpeed = 5;
		// The zone starts switched off, so the activator has to switch it on.
		scrptOffset.gameObject.active = false;
		TWEAK_CameraOffsetActivator scrptActivator = new GameObject( "Activator" ).AddComponent<TWEAK_CameraOffsetActivator>();
		scrptActivator.goCameraOffsets = new GameObject[] { scrptOffset.gameObject };
		int iChanged = 0;
		scrptActivator.offsetChanged += () => iChanged++;

		scrptActivator.ActivateCameraOffset();
		Assert.True( scrptOffset.gameObject.active );
		Assert.Equal( 1, iChanged );
		// With the player at the origin, the settled camera position equals the zone's offset, and
		// the camera looks mostly along +z at its target.
		Run( 3 );
		Near( new Vector3( 0, 5, -20 ), scrptCamera.transform.position );
		Assert.True( scrptCamera.transform.forward.z > 0.95f );

		scrptOffset.vCameraOffSet = new Vector3( 0, 3, -12 );
		// Touching the zone copies both of its offsets into the camera. The 0.2 tolerance allows
		// for the blend still closing in.
		Touch( scrptOffset, scrptPlayer );
		Run( 3 );
		Assert.Equal( scrptOffset.vCameraOffSet, scrptCamera.vTargetOffset );
		Assert.Equal( scrptOffset.vTargetOffset, scrptCamera.vLookOffset );
		Near( new Vector3( 0, 3, -12 ), scrptCamera.transform.position, 0.2f );
	}

	[Fact]
	public void FixedSwitchHoldsTheCameraTellsItsListenersAfterTheDelayAndGoes()
	{
		TWEAK_CameraSwitcher scrptSwitcher = new GameObject( "Switcher" ).AddComponent<TWEAK_CameraSwitcher>();
		scrptSwitcher.transform.position = new Vector3( 5, 5, 5 );
		scrptSwitcher.fDuration = 1;
		scrptSwitcher.fTimeBeforeActivation = 0.5f;
		int iSwitched = 0;
		scrptSwitcher.cameraSwitched += () => iSwitched++;

		// At 0.4 s the camera is already held at the switcher, but the 0.5 s delay has not passed,
		// so no listener has heard yet.
		scrptSwitcher.ActivateCameraSwitch();
		Run( 0.4f );
		Assert.Equal( new Vector3( 5, 5, 5 ), scrptCamera.transform.position );
		Assert.Equal( 0, iSwitched );
		// By 0.6 s the event has fired once and the switcher has destroyed itself, which Unity's
		// == null reports. By 1.1 s, past fDuration, the camera has left.
		Run( 0.2f );
		Assert.Equal( 1, iSwitched );
		Assert.True( scrptSwitcher == null );
		Run( 0.5f );
		Assert.NotEqual( new Vector3( 5, 5, 5 ), scrptCamera.transform.position );
	}

	[Fact]
	public void FollowSwitchFollowsAnotherTargetWithTimedOffsetsThenRestores()
	{
		TWEAK_CameraSwitcherFollow scrptSwitcher = new GameObject( "Switcher" ).AddComponent<TWEAK_CameraSwitcherFollow>();
		scrptSwitcher.trsfFollowTarget = new GameObject( "Boss" ).transform;
		scrptSwitcher.trsfFollowTarget.position = new Vector3( 10, 0, 0 );
		scrptSwitcher.vFollowOffset = new Vector3( 0, 1, -5 );
		scrptSwitcher.vFollowOffsetChanges = new Vector3[] { new Vector3( 0, 3, -8 ) };
		scrptSwitcher.vFollowOffsetChangesTime = new float[] { 1.5f };
		scrptSwitcher.fDuration = 3;
		// Kept so the test can check that the camera comes back here afterwards.
		Vector3 vPlace = scrptCamera.transform.position;

		scrptSwitcher.ActivateCameraSwitchFollow();
		// At 1.4 s, before the 1.5 s change, the player is switched off. The camera sits at the
		// target plus the first offset: (10,0,0) + (0,1,-5).
		Run( 1.4f );
		Assert.False( scrptPlayer.bIsActivated );
		Near( new Vector3( 10, 1, -5 ), scrptCamera.transform.position );
		// At 2.9 s the timed change applies: (10,0,0) + (0,3,-8).
		Run( 1.5f );
		Near( new Vector3( 10, 3, -8 ), scrptCamera.transform.position );
		// At 4.4 s, past the 3 s duration, the camera follows the player again from its old place.
		// The player is back on and the switcher is gone.
		Run( 1.5f );
		Assert.True( scrptCamera.trsfTarget == scrptPlayer.transform );
		Near( vPlace, scrptCamera.transform.position );
		Assert.True( scrptPlayer.bIsActivated );
		Assert.True( scrptSwitcher == null );
	}

	[Fact]
	public void MovingSwitchMovesTheCameraByTheEndOffsetOverTheDurationThenStops()
	{
		TWEAK_CameraSwitcherMove scrptSwitcher = new GameObject( "Switcher" ).AddComponent<TWEAK_CameraSwitcherMove>();
		scrptSwitcher.vEndOffset = new Vector3( 4, 0, 0 );
		scrptSwitcher.fDuration = 2;
		Vector3 vPlace = scrptCamera.transform.position;

		scrptSwitcher.ActivateCameraSwitch();
		// The switcher sits at the origin, and the camera jumps there as soon as the switch is
		// activated.
		Assert.Equal( Vector3.zero, scrptCamera.transform.position );
		Run( 2 );
		Near( 4, scrptCamera.transform.position.x );
		// After the 2 s move ends, the camera is expected back at its place from before.
		Run( 4 );
		Near( vPlace, scrptCamera.transform.position );
	}

	[Fact]
	public void FadeOutStaysOpaqueThenFadesAndSwitchesTheObjectOff()
	{
		TWEAK_MaterialFadeOut scrptFade = new GameObject( "Fade" ).AddComponent<TWEAK_MaterialFadeOut>();
		scrptFade.fOpaqueDuration = 0.5f;
		int iStart = 0;
		int iDone = 0;
		scrptFade.evtFadeOutStart += () => iStart++;
		scrptFade.evtFadeOutDone += () => iDone++;

		// At 0.4 s, inside the 0.5 s opaque time, nothing has started yet.
		Run( 0.4f );
		Assert.Equal( 1, scrptFade.renderer.material.color.a );
		Assert.Equal( 0, iStart );
		// At 0.75 s the fade has begun and the alpha is part way down.
		Run( 0.35f );
		Assert.Equal( 1, iStart );
		Assert.InRange( scrptFade.renderer.material.color.a, 0.1f, 0.9f );
		// By 1.15 s the fade is over: alpha is 0, the object is off, and the done event was raised
		// once.
		Run( 0.4f );
		Assert.Equal( 0, scrptFade.renderer.material.color.a );
		Assert.False( scrptFade.gameObject.active );
		Assert.Equal( 1, iDone );
	}

	[Fact]
	public void MusicZonePlaysItsMusic()
	{
		TWEAK_MusicSwitcher scrptMusic = new GameObject( "Music" ).AddComponent<TWEAK_MusicSwitcher>();
		scrptMusic.sMusicName = "cave";
		// One frame first, so the zone has started before the player touches it.
		Frame();

		Touch( scrptMusic, scrptPlayer );
		Assert.Contains( "Store: play Music/cave (loop)", Log );
	}
}
