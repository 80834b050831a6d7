using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out pooled elements: an inactive one it made earlier, or a new copy of the kind's prefab.
/// </summary>
public class GST_PoolManager : MonoBehaviour
{
	//PUBLIC

	public enum eObjectInPool
	{
		Bullet
	}

	public GameObject[]			goPrefabs;							// one prefab per kind, in the order of eObjectInPool


	//PRIVATE

	private Dictionary<AI_GameElement, eObjectInPool>	dicMadeObjects = new Dictionary<AI_GameElement, eObjectInPool>();

	private List<AI_GameElement>	lFreeObjects = new List<AI_GameElement>();


	//METHODS

	/// <summary>
	/// The element is reset; the caller places and activates it.
	/// </summary>
	public AI_GameElement GetObject( eObjectInPool _eObject )
	{
		AI_GameElement scrptElement = lFreeObjects.Find( e => dicMadeObjects[e] == _eObject );

		if ( scrptElement != null )
		{
			lFreeObjects.Remove( scrptElement );
		}
		else
		{
			GameObject goNew = (GameObject)Instantiate( goPrefabs[(int)_eObject] );
			scrptElement = goNew.GetComponent<AI_GameElement>();
			dicMadeObjects.Add( scrptElement, _eObject );
		}

		scrptElement.Reset();

		return scrptElement;
	}


	/// <summary>
	/// Takes back an element this pool made, switched off until it is handed out again; false for an
	/// element it did not make.
	/// </summary>
	public bool ReleaseObject( AI_GameElement _scrptElement )
	{
		if ( !dicMadeObjects.ContainsKey( _scrptElement ) )
		{
			return false;
		}

		if ( !lFreeObjects.Contains( _scrptElement ) )
		{
			_scrptElement.gameObject.SetActiveRecursively( false );
			lFreeObjects.Add( _scrptElement );
		}

		return true;
	}
}
