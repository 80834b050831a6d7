using UnityEngine;
using System.Collections;

/// <summary>
/// What the screen shows over the game: the last message and the armour count.
/// </summary>
public class GST_Hud : MonoBehaviour
{
	//PUBLIC

	public string		sMessage;

	public bool			bMessageStays;

	public int			iArmorCount;


	//METHODS

	/// <summary>
	/// Each key of the table found in the text is replaced by its value.
	/// </summary>
	public void ShowMessage( string _sText, bool _bStays, Hashtable _htValues )
	{
		foreach ( DictionaryEntry entry in _htValues )
		{
			_sText = _sText.Replace( (string)entry.Key, (string)entry.Value );
		}

		sMessage = _sText;
		bMessageStays = _bStays;

		Debug.Log( "HUD: " + sMessage );
	}


	public void updateArmorCount( int _iArmorCount )
	{
		iArmorCount = _iArmorCount;
	}
}
