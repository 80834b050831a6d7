/*
 * Relays a boss's animation events: a dive plays a pass-by sound, and the weapon events turn two
 * weapons on and off on the enemy bullet layer. The remaining handlers are empty.
 */
using UnityEngine;

public class TWEAK_Boss2_2Event : TWEAK_BossEvent
{
	private int iBulletLayer;

	public override void Start()
	{
		base.Start();

		this.iBulletLayer = LayerMask.NameToLayer("BulletEnemy");

		// Registered here rather than in an InitSounds override; DiveAttackFall plays it by this
		// same name.
		this.scrptSound.CreateSoundInMap(base.gameObject, "planepass", false, 1f);
	}

	private void Update()
	{
	}

	#region Animation Events

	/// <summary>
	/// Empty handlers still give the clip's events a method to call.
	/// </summary>
	public void HedgehoppingStart()
	{
	}

	public void FlySlowly()
	{
	}

	public void LaunchStationnaryFlight()
	{
	}

	public void PushEngine()
	{
	}

	public void DiveAttackFall()
	{
		this.scrptSound.PlaySoundOneShot("planepass", 1.5f);
	}

	public void DiveAttackRise()
	{
	}

	public void FallDown()
	{
	}

	public void Crash()
	{
	}

	public void StartWeapon1()
	{
		if(this.scrptWeapon1 != null)
		{
			this.scrptWeapon1.Fire(true, this.iBulletLayer);
		}
	}

	public void StopWeapon1()
	{
		if(this.scrptWeapon1 != null)
		{
			this.scrptWeapon1.Fire(false, this.iBulletLayer);
		}
	}

	public void StartWeapon2()
	{
		if(this.scrptWeapon2 != null)
		{
			this.scrptWeapon2.Fire(true, this.iBulletLayer);
		}
	}

	public void StopWeapon2()
	{
		if(this.scrptWeapon2 != null)
		{
			this.scrptWeapon2.Fire(false, this.iBulletLayer);
		}
	}
	#endregion

	public override void StopSounds()
	{
	}
}
