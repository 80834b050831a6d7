using UnityEngine;

/// <summary>
/// Pooled bullet: flies along its forward axis, hurts the first element it enters other than its
/// shooter, and goes back to the pool on a hit or after its life time.
/// </summary>
public class AI_Bullet : AI_GameElement
{
	//PUBLIC

	public int				iDamage			= 1;

	public float			fSpeed			= 20.0f;

	public float			fLifeTime		= 2.0f;


	//PRIVATE

	private Transform		trsfShooter;

	private float			fFireTime;

	private bool			bFlying;


	//METHODS

	public void Fire( int _iLayer, Transform _trsfShooter )
	{
		gameObject.layer = _iLayer;
		trsfShooter = _trsfShooter;
		fFireTime = Time.time;
		bFlying = true;
	}


	public override void Reset()
	{
		bFlying = false;
	}


	private void Update()
	{
		if ( bFlying )
		{
			transform.position += transform.forward * fSpeed * Time.deltaTime;

			if ( Time.time - fFireTime >= fLifeTime )
			{
				bFlying = false;
				CallBeforeDestroy();
			}
		}
	}


	protected void OnTriggerEnter( Collider _other )
	{
		AI_GameElement scrptElement = _other.GetComponent<AI_GameElement>();

		// The shooter's own colliders, and the bullet once it has hit, are passed over.
		if ( bFlying && scrptElement != null && !trsfShooter.IsChildOf( scrptElement.transform ) )
		{
			bFlying = false;
			scrptElement.TakeDamage( iDamage, transform.position );
			CallBeforeDestroy();
		}
	}
}
