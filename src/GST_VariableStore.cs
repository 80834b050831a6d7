/*
 * Gathers shared references on one object. In Awake it takes the managers from components on that
 * same object, plus the main camera and its follow script. In Start it takes the AI_Biped of the
 * object tagged Player. Each field stays null when its component or object is not found.
 */
using UnityEngine;

/// <summary>
/// One object of the scene that holds the managers, the camera and the player for every script.
/// </summary>
public class GST_VariableStore : MonoBehaviour
{
	//PUBLIC

	public GST_Particle			scrptParticle;

	public GST_PoolManager		scrptPoolManager;

	public GST_Input			scrptInput;

	public GST_MusicManager		scrptMusicManager;

	public GST_StatManager		scrptStat;

	public GST_Game				scrptGame;

	public GST_DataManager		scrptDataManager;

	public Camera				camCamera;

	public GST_CameraFollow		scrptCamera;

	public AI_Biped				scrptPlayer;


	//METHODS

	private void Awake()
	{
		scrptParticle = GetComponent<GST_Particle>();
		scrptPoolManager = GetComponent<GST_PoolManager>();
		scrptInput = GetComponent<GST_Input>();
		scrptMusicManager = GetComponent<GST_MusicManager>();
		scrptStat = GetComponent<GST_StatManager>();
		scrptGame = GetComponent<GST_Game>();
		scrptDataManager = GetComponent<GST_DataManager>();

		camCamera = Camera.main;

		if ( camCamera != null )
		{
			scrptCamera = camCamera.GetComponent<GST_CameraFollow>();
		}
	}


	private void Start()
	{
		// Done in Start, so scrptPlayer is still null if read before this store's Start has run.
		GameObject goPlayer = GameObject.FindWithTag( "Player" );

		if ( goPlayer != null )
		{
			scrptPlayer = goPlayer.GetComponent<AI_Biped>();
		}
	}
}
