/*
 * Forwards this object's trigger enter and exit events to scrptListener's TriggerEnter and
 * TriggerExit.
 */
using UnityEngine;

public class AI_TriggerEventListener : MonoBehaviour
{
	public AI_GameElement	scrptListener;
	
	
	void	OnTriggerEnter(Collider _col)
	{
		scrptListener.TriggerEnter(_col);
	}
	
	void	OnTriggerExit(Collider _col)
	{
		scrptListener.TriggerExit(_col);
	}
}
