using UnityEngine;

/// <summary>
/// Helpers shared by every script.
/// </summary>
public static class GST_StaticFunctions
{
	//PRIVATE

	private static GST_VariableStore	scrptVariableStore;


	//METHODS

	/// <summary>
	/// The scene's store, found once and kept while it lives.
	/// </summary>
	public static GST_VariableStore GetVariableStore()
	{
		if ( scrptVariableStore == null )
		{
			scrptVariableStore = (GST_VariableStore)Object.FindObjectOfType( typeof( GST_VariableStore ) );
		}

		return scrptVariableStore;
	}


	/// <summary>
	/// The first descendant of that name, depth first; null if none.
	/// </summary>
	public static GameObject getChildByName( GameObject _goParent, string _sName )
	{
		foreach ( Transform trsfChild in _goParent.transform )
		{
			if ( trsfChild.name == _sName )
			{
				return trsfChild.gameObject;
			}

			GameObject goFound = getChildByName( trsfChild.gameObject, _sName );

			if ( goFound != null )
			{
				return goFound;
			}
		}

		return null;
	}
}
