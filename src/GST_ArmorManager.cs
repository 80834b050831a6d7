/*
 * Shows up to three armor sets from a life count, with a create or destroy particle on changes and
 * the game's armor counter updated. UpdateArmor hides every set first, then re-enables them by
 * threshold.
 */
using UnityEngine;
using System.Collections.Generic;

public class GST_ArmorManager : MonoBehaviour
{
	public List<GameObject> goArmor1;
	public List<GameObject> goArmor2;
	public List<GameObject> goArmor3;
	GST_Particle scrptParticles;
	public GST_Particle.eParticles eParticleCreate;
	public GST_Particle.eParticles eParticleDestroy;
	GST_Game scrptGame;
	
	int iOldRemaining;
	void Awake()
	{
		scrptParticles = GST_StaticFunctions.GetVariableStore().scrptParticle;
		scrptGame = GST_StaticFunctions.GetVariableStore().scrptGame;
		ResetArmors();
		iOldRemaining = 0;
	}
	
	public void UpdateArmor(int _iLifesRemaining)
	{
		ResetArmors();
		// More than 1 life shows set 1, more than 2 adds set 2, and more than 4 adds set 3; 3
		// lives shows sets 1 and 2.
		if (_iLifesRemaining > 1)
			ChangeArmorState (goArmor1, true);
		if (_iLifesRemaining > 2)
			ChangeArmorState (goArmor2, true);
		if (_iLifesRemaining > 4)
			ChangeArmorState (goArmor3, true);
		if (_iLifesRemaining != iOldRemaining)
		{
			UpdateParticles (_iLifesRemaining, _iLifesRemaining > iOldRemaining);
		}
		iOldRemaining = _iLifesRemaining;
		
		if(scrptGame != null && scrptGame.getGame() != null)
			scrptGame.getGame().updateArmorCount(Mathf.Max(_iLifesRemaining - 1, 0));
	}
	void UpdateParticles(int _iNew, bool _bCreate)
	{
		// Dropping to 1 plays the destroy particle, 0 or below plays none, and any change above 1
		// plays create or destroy by direction.
		if (_iNew == 1 && _bCreate == false)
			DrawParticles (false);
		else if (_iNew > 1)
			DrawParticles (_bCreate);
	}
	void	DrawParticles(bool _bCreate)
	{
		if (scrptParticles!= null)
		{
			GST_Particle.eParticles type = _bCreate ? eParticleCreate : eParticleDestroy;
			if(type != GST_Particle.eParticles.NONE)
				scrptParticles.CreateParticle(type, transform.position);
		}
	}
	
	void ResetArmors()
	{
		ChangeArmorState (goArmor1, false);
		ChangeArmorState (goArmor2, false);
		ChangeArmorState (goArmor3, false);
	}
	void	ChangeArmorState(List<GameObject> _armor, bool _active)
	{
		foreach (GameObject item in _armor)
		{
			item.active = _active;
		}
	}
}
