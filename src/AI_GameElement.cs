using UnityEngine;

/// <summary>
/// Base of every element that can be aimed at, hit or pooled; the hooks do nothing until a subclass
/// overrides them.
/// </summary>
public class AI_GameElement : MonoBehaviour
{
	//PUBLIC

	public Transform					trsfCenter;						// the point others aim at; its own transform when unset


	//PROTECTED

	protected GST_VariableStore			scrptVariableStore;

	protected GST_PoolManager			scrptPoolManager;


	//METHODS

	protected virtual void Awake()
	{
		scrptVariableStore = GST_StaticFunctions.GetVariableStore();
		scrptPoolManager = scrptVariableStore.scrptPoolManager;

		if ( trsfCenter == null )
		{
			trsfCenter = transform;
		}
	}


	public virtual void TakeDamage( int _damage, Vector3 _damagePosition )
	{
	}


	public virtual void Reset()
	{
	}


	public virtual void TriggerEnter( Collider _col )
	{
	}


	public virtual void TriggerExit( Collider _col )
	{
	}


	/// <summary>
	/// An element the pool handed out goes back to it; an element placed in the level is destroyed.
	/// </summary>
	protected virtual void CallBeforeDestroy()
	{
		if ( !scrptPoolManager.ReleaseObject( this ) )
		{
			Destroy( gameObject );
		}
	}
}
