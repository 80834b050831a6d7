using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A map of named sounds, each an AudioSource playing the clip Sounds/name.
/// </summary>
public class TWEAK_Sound : MonoBehaviour
{
	//PRIVATE

	private Dictionary<string, AudioSource>	dicSounds = new Dictionary<string, AudioSource>();


	//METHODS

	public AudioSource CreateSoundInMap( GameObject _goOwner, string _sName, bool _bLoop = false, float _fVolume = 1.0f )
	{
		AudioSource asSound = _goOwner.AddComponent<AudioSource>();
		asSound.clip = (AudioClip)Resources.Load( "Sounds/" + _sName, typeof( AudioClip ) );
		asSound.loop = _bLoop;
		asSound.volume = _fVolume;

		dicSounds[_sName] = asSound;

		return asSound;
	}


	public void PlaySound( string _sName )
	{
		if ( dicSounds.ContainsKey( _sName ) )
		{
			dicSounds[_sName].Play();
		}
	}


	public void PlaySoundOneShot( string _sName, float _fVolume = 1.0f )
	{
		if ( dicSounds.ContainsKey( _sName ) )
		{
			dicSounds[_sName].PlayOneShot( dicSounds[_sName].clip, _fVolume );
		}
	}


	public void StopSound( string _sName )
	{
		if ( dicSounds.ContainsKey( _sName ) )
		{
			dicSounds[_sName].Stop();
		}
	}


	/// <summary>
	/// Plays once one of the sounds whose name starts with the given name, picked at random.
	/// </summary>
	public void PlayRandomSound( string _sName )
	{
		List<string> lNames = new List<string>();

		foreach ( string sName in dicSounds.Keys )
		{
			if ( sName.StartsWith( _sName ) )
			{
				lNames.Add( sName );
			}
		}

		if ( lNames.Count > 0 )
		{
			PlaySoundOneShot( lNames[Random.Range( 0, lNames.Count )] );
		}
	}


	public void DestroyScript()
	{
		foreach ( AudioSource asSound in dicSounds.Values )
		{
			asSound.Stop();
			Destroy( asSound );
		}

		dicSounds.Clear();

		Destroy( this );
	}
}
