/*
 * Relays a flying boss's animation events. Take-off plays a one-shot sound, stationary flight
 * starts a looping flight sound that Crash stops, and the weapon events turn two weapons on and
 * off on the enemy bullet layer.
 */
using UnityEngine;

public class TWEAK_Boss2_3Event : TWEAK_BossEvent
{
	private int iBulletLayer;
	public string sSoundTakeOff;
	public string sSoundFlying;
	/// <summary>
	/// Kept from InitSounds so the loop can be started and stopped directly;
	/// LaunchStationnaryFlight and Crash need it set.
	/// </summary>
	private UnityEngine.AudioSource flyingSound;

	public override void Start()
	{
		base.Start();

		this.iBulletLayer = LayerMask.NameToLayer("BulletEnemy");
	}

	protected override void InitSounds()
	{
		scrptSound.CreateSoundInMap(gameObject, sSoundTakeOff, false, 1.0f);
		flyingSound = scrptSound.CreateSoundInMap(gameObject, sSoundFlying, true, 1.0f);
	}

    private void Update()
	{
	}

	#region Animation Events
	
	public void TakeOff()
	{
        Debug.Log("TakeOff");
        scrptSound.PlaySoundOneShot(sSoundTakeOff);
	}

	public void HedgehoppingStart()
	{
	}

	public void FlySlowly()
	{
	}

	public void LaunchStationnaryFlight()
	{
		flyingSound.Play();
	}

	public void PushEngine()
	{
	}

	public void DiveAttackFall()
	{
	}

	public void DiveAttackRise()
	{
	}

	public void FallDown()
	{
	}

	/// <summary>
	/// Ends the flight loop; this class has no StopSounds override, so the loop stops here.
	/// </summary>
	public void Crash()
	{
		flyingSound.Stop();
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
}
