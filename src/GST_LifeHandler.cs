using UnityEngine;

/// <summary>
/// Life of an element; evtDie is raised when it reaches 0 or less.
/// </summary>
public class GST_LifeHandler : MonoBehaviour
{
	//PUBLIC

	public int							iLife = 1;

	public event ButtonHandler			evtDie;


	//METHODS

	public void LoseLife( int _iDamage )
	{
		iLife -= _iDamage;
		LifeChanged();

		if ( iLife <= 0 && evtDie != null )
		{
			evtDie( this );
		}
	}


	public void Die()
	{
		LoseLife( iLife );
	}


	protected virtual void LifeChanged()
	{
	}
}
