/*
 * Base for every test class. The constructor empties the host scene, fixes the random seed and
 * redirects Console output into swLog before making the camera and store, so anything printed
 * during setup is caught. Dispose puts standard output back. The helpers step fixed 1/30 s frames,
 * fake trigger messages and compare with a tolerance.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts on a new scene holding the main camera and the store, with the log caught.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter		swLog = new StringWriter();

	protected readonly GST_CameraFollow	scrptCamera;

	protected readonly GST_VariableStore	scrptStore;


	protected GameTest()
	{
		Host.Clear();
		// A fixed seed makes random picks, such as one sound among several, repeat from run to
		// run.
		UnityEngine.Random.seed = 1;
		Console.SetOut( swLog );
		scrptCamera = Level.Camera();
		scrptStore = Level.Store();
	}

	public void Dispose()
	{
		Console.SetOut( new StreamWriter( Console.OpenStandardOutput() ) { AutoFlush = true } );
	}


	protected string Log
	{
		get { return swLog.ToString(); }
	}

	protected int Count( string _sLine )
	{
		// The text is escaped so it is matched literally, and overlapping repeats count once.
		return Regex.Matches( Log, Regex.Escape( _sLine ) ).Count;
	}

	protected static void Run( float _fSeconds )
	{
		// Runs Round(seconds × 30) frames of 1/30 s: 0.4 s is 12 frames, and 0.01 s runs none.
		for ( int i = (int)Math.Round( _fSeconds * 30 ); i > 0; i-- )
		{
			Host.Frame( 1.0f / 30 );
		}
	}

	protected static void Frame()
	{
		Host.Frame( 1.0f / 30 );
	}

	/// <summary>
	/// What physics would send: the trigger message to the object, with the other's collider.
	/// </summary>
	protected static void Touch( Component _target, Component _other, string _sMessage = "OnTriggerEnter" )
	{
		// A null other sends a null collider, as the switch and lift tests use.
		_target.gameObject.SendMessage( _sMessage, _other == null ? null : _other.collider );
	}

	protected static int Bullets
	{
		get { return UnityEngine.Object.FindObjectsOfType( typeof( AI_Bullet ) ).Length; }
	}

	protected static GameObject Made( GST_Particle.eParticles _eParticle )
	{
		// Finds a particle by the "(Clone)" name Unity gives instantiated copies.
		return GameObject.Find( _eParticle + "(Clone)" );
	}

	protected static void Near( float _fExpected, float _fActual, float _fTolerance = 0.05f )
	{
		Assert.InRange( _fActual, _fExpected - _fTolerance, _fExpected + _fTolerance );
	}

	protected static void Near( Vector3 _vExpected, Vector3 _vActual, float _fTolerance = 0.05f )
	{
		// Compares the straight-line distance against the tolerance, not each axis.
		Assert.InRange( Vector3.Distance( _vExpected, _vActual ), 0, _fTolerance );
	}
}
