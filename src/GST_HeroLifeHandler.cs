using UnityEngine;

/// <summary>
/// The player's life, shown as armour sets after each change and at Start.
/// </summary>
public class GST_HeroLifeHandler : GST_LifeHandler
{
	//PRIVATE

	private GST_ArmorManager		scrptArmor;


	//METHODS

	private void Start()
	{
		scrptArmor = GetComponent<GST_ArmorManager>();
		LifeChanged();
	}


	protected override void LifeChanged()
	{
		if ( scrptArmor != null )
		{
			scrptArmor.UpdateArmor( iLife );
		}
	}
}
