using UnityEngine;

/// <summary>
/// Plays one music at a time, the clip Music/name.
/// </summary>
public class GST_MusicManager : MonoBehaviour
{
	//PUBLIC

	public string			sMusicBattle	= "battle";


	//PRIVATE

	private AudioSource		asMusic;


	//METHODS

	private void Awake()
	{
		asMusic = gameObject.AddComponent<AudioSource>();
	}


	/// <summary>
	/// Replaces the current music, starting _fStartTime seconds into the new one.
	/// </summary>
	public void PlayMusic( string _sMusicName, float _fStartTime, int _iPriority, bool _bLoop, float _fVolume )
	{
		asMusic.Stop();
		asMusic.clip = (AudioClip)Resources.Load( "Music/" + _sMusicName, typeof( AudioClip ) );
		asMusic.time = _fStartTime;
		asMusic.priority = _iPriority;
		asMusic.loop = _bLoop;
		asMusic.volume = _fVolume;
		asMusic.Play();
	}


	public void SetMusicBattle()
	{
		PlayMusic( sMusicBattle, 0.0f, 0, true, 1.0f );
	}
}
