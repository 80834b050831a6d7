/*
 * Each time a collider enters this trigger, the music manager is asked to play sMusicName.
 */
using UnityEngine;

public class TWEAK_MusicSwitcher : MonoBehaviour {

	public string sMusicName;
	private GST_MusicManager scrptMusicManager;

	// Use this for initialization
	private void Start ()
	{
		scrptMusicManager = GST_StaticFunctions.GetVariableStore().scrptMusicManager;
	}
	
	private void  OnTriggerEnter ( Collider _col  ){
		scrptMusicManager.PlayMusic(sMusicName, 0.0f, 0, true, 0.4f);
	}

}
