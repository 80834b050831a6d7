/*
 * Bullet that only logs a message on each physics collision it receives.
 */
using UnityEngine;

public class AI_PhysicBullet : AI_Bullet
{
	protected void OnCollisionEnter( Collision _col )
	{
        Debug.Log("COLLISION");
	}
}
