using System;
using UnityEngine;

/// <summary>
/// The direction of a move event.
/// </summary>
public class GST_EventArgs : EventArgs
{
	//PUBLIC

	public Vector3		direction;


	//METHODS

	public GST_EventArgs( Vector3 _direction )
	{
		direction = _direction;
	}
}
