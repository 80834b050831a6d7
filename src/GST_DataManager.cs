using UnityEngine;

/// <summary>
/// Holds the game's data scripts.
/// </summary>
public class GST_DataManager : MonoBehaviour
{
	//PUBLIC

	public GST_DataSecret	scriptSecret;


	//METHODS

	private void Awake()
	{
		scriptSecret = GetComponent<GST_DataSecret>();
	}
}
