using UnityEngine;

/// <summary>
/// The level's game: it hands out the HUD and loads the next level when the level ends.
/// </summary>
public class GST_Game : MonoBehaviour
{
	//PUBLIC

	public string			sNextLevel;


	//PRIVATE

	private GST_Hud			scrptHud;


	//METHODS

	private void Awake()
	{
		scrptHud = GetComponent<GST_Hud>();
	}


	private void Start()
	{
		GameObject goFinish = GameObject.FindWithTag( "Finish" );

		if ( goFinish != null )
		{
			goFinish.GetComponent<TWEAK_EndLevelCollider>().evtEndLevel += EndLevel;
		}
	}


	/// <summary>
	/// The HUD, or null where the scene has none.
	/// </summary>
	public GST_Hud getGame()
	{
		return scrptHud;
	}


	private void EndLevel( object _sender )
	{
		Application.LoadLevel( sNextLevel );
	}
}
