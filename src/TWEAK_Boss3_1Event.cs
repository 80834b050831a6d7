/*
 * Runs a drilling boss: its animation events play sounds, particles and camera shake and drive its
 * weapons, while Update tracks the drill's damage and sways a cannon. Damage to the drill's
 * hitable zone turns into more drill smoke. Once the drill's renderer is off after the rock fall,
 * the drill counts as destroyed. That flag decides which attack animations may play: an
 * attack-start event stops the current clip when the attack does not fit the drill's state. Weapon
 * one also starts and stops the cannon sway, and weapon two toggles the eye light.
 */
using UnityEngine;

public class TWEAK_Boss3_1Event : TWEAK_BossEvent
{
	public Transform trsfDrillPoint;
	public GameObject goCanon;
	public Transform[] trsfSteam;

	private int iBulletLayer;
	/// <summary>
	/// Cleared by Update once the drill's renderer goes off after bStarted; nothing sets it back.
	/// </summary>
	private bool bDrillerAlive;
	public AI_Weapon scrptWeanponRocks;
	public GameObject goRocks;
	private AudioSource asDrillLoop;
	private AudioSource asMotorLoopSlow;
	private AudioSource asMotorLoopFast;
	/// <summary>
	/// Direction of the cannon sway; flips at each end of its swing.
	/// </summary>
	private bool bTiltUp = true;
	private bool bTilting;
	private GameObject goLightPlane;
	/// <summary>
	/// Set by FallRocks; before that, a hidden drill renderer does not count as the drill being
	/// destroyed.
	/// </summary>
	private bool bStarted;

	public ParticleEmitter peSmokeDrill;

	private AI_Boss aiBoss;
	private AI_HitableZone drillHitable;
	/// <summary>
	/// The drill zone's life at Start, used as the 100% mark for the smoke levels.
	/// </summary>
	private int drillLife;
	private GameObject refDrill;
	private GST_Particle scrptParticle;

	public override void Start()
	{
		// Children and components are looked up before base.Start, and drillLife keeps the zone's
		// life as it is at this point.
		refDrill = GST_StaticFunctions.getChildByName(base.gameObject, "Excavatrice_drill01");
		this.goLightPlane = GST_StaticFunctions.getChildByName(base.gameObject, "EyeRayBurst");
		drillHitable = GST_StaticFunctions.getChildByName(base.gameObject, "HitableZoneDrill").GetComponent<AI_HitableZone>();
		aiBoss = base.gameObject.GetComponent<AI_Boss>();
		drillLife = drillHitable.iLife;
		base.Start();
		this.iBulletLayer = LayerMask.NameToLayer("BulletEnemy");
		this.bDrillerAlive = true;
		scrptParticle = GST_StaticFunctions.GetVariableStore().scrptParticle;
		// Smoke starts off; Update raises it as the drill loses life.
		peSmokeDrill.minEmission = peSmokeDrill.maxEmission = 0;
	}

	protected override void InitSounds()
	{
		if (scrptSound != null)
		{
			scrptSound.CreateSoundInMap(gameObject, "BossDrillStart", false, 0.5f);
			asDrillLoop = scrptSound.CreateSoundInMap(gameObject, "BossDrillLoop", true, 0.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossDrillStop", false, 0.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossGrenade", false, 1);
			asMotorLoopFast = scrptSound.CreateSoundInMap(gameObject, "BossMotorLoopFast", true, 1);
			asMotorLoopSlow = scrptSound.CreateSoundInMap(gameObject, "BossMotorLoopSlow", true, 1);
			scrptSound.CreateSoundInMap(gameObject, "BossRockFall", false, 3);
			scrptSound.CreateSoundInMap(gameObject, "BossFall", false, 1.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossLand", false, 1.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossExplodeDoor", false, 1.5f);
			scrptSound.CreateSoundInMap(gameObject, "impact_steam", false, 1.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossClick0", false, 1.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossClick1", false, 1.5f);
		}
	}

	private void Update()
	{

		if (bDrillerAlive)
		{
			if (bStarted && !refDrill.renderer.enabled)
			{
				bDrillerAlive = false;
			}
			// Smoke steps up as life falls: 30 of 100 life gives 0.3, under 0.4, so emission is 8.
			// At 0.8 or more no branch runs and the last rate stays.
			float percent = (float)drillHitable.iLife / drillLife;
			if (percent < 0.2f)
			{
				peSmokeDrill.maxEmission = peSmokeDrill.minEmission = 10;
			}
			else if (percent < 0.4f)
			{
				peSmokeDrill.maxEmission = peSmokeDrill.minEmission = 8;
			}
			else if (percent < 0.6f)
			{
				peSmokeDrill.maxEmission = peSmokeDrill.minEmission = 5;
			}
			else if (percent < 0.8f)
			{
				peSmokeDrill.maxEmission = peSmokeDrill.minEmission = 2;
			}
		}
		else
		{
			peSmokeDrill.maxEmission = peSmokeDrill.minEmission = 0;
		}

		// The cannon moves 0.5 degrees per frame, so a full swing between about -5 and 87 degrees
		// takes about 184 frames.
		if (bTilting)
		{
			Vector3 euler = goCanon.transform.localRotation.eulerAngles;
			float rotation = euler.y;
			if (bTiltUp)
			{
				// Euler angles come back in the range 0 to 360, so the upward swing ends once the
				// angle wraps down to 355 (-5 degrees).
				if (rotation < -5 || (rotation > 180 && rotation <= 355))
				{
					bTiltUp = false;
					scrptSound.PlaySoundOneShot("BossClick0");
				}
				else
				{
					euler.y -= 0.5f;
					goCanon.transform.localRotation = Quaternion.Euler(euler);
				}
			}
			else
			{
				// The downward swing ends just past 87 degrees. The upper bound keeps the wrapped
				// 355 to 360 range, below zero, from counting as the end.
				if (rotation > 87 && rotation < 180)
				{
					bTiltUp = true;
					scrptSound.PlaySoundOneShot("BossClick1");
				}
				else
				{
					euler.y += 0.5f;
					goCanon.transform.localRotation = Quaternion.Euler(euler);
				}
			}
		}

		// Once the boss is dead, both weapons are stopped again on every frame.
		if (!aiBoss.bAlive)
		{
			this.StopWeapon1();
			this.StopWeapon2();
		}
	}

	#region Animation Events
	public void FallRocks()
	{
		if (this.goRocks != null)
		{
			this.goRocks.animation.Play();
		}
		scrptSound.PlaySoundOneShot("BossRockFall");
		bStarted = true;
	}

	public void DrillStart()
	{
		asDrillLoop.Stop();
		scrptSound.PlaySoundOneShot("BossDrillStart");
	}

	public void DrillLoop()
	{
		asDrillLoop.Play();
	}

	public void DrillStop()
	{
		asDrillLoop.Stop();
		scrptSound.PlaySoundOneShot("BossDrillStop");
	}

	public void MotorStop()
	{
		asMotorLoopSlow.Stop();
		asMotorLoopFast.Stop();
	}

	public void MotorFast()
	{
		// Each call switches unless its own loop already plays.
		if (asMotorLoopFast.isPlaying)
			return;

		asMotorLoopSlow.Stop();
		asMotorLoopFast.Play();
	}

	public void MotorSlow()
	{
		if (asMotorLoopSlow.isPlaying)
			return;

		asMotorLoopSlow.Play();
		asMotorLoopFast.Stop();
	}

	public void Shake()
	{
		scrptSound.PlaySoundOneShot("BossFall");
	}

	public void Charge()
	{
		scrptSound.PlaySoundOneShot("BossLand");
	}

	public void Steam()
	{
		scrptSound.PlaySoundOneShot("impact_steam");
		foreach (Transform trsfSteamPoint in trsfSteam)
		{
			scrptParticle.CreateParticle(GST_Particle.eParticles.SteamShort, trsfSteamPoint.position, trsfSteamPoint.rotation);
		}
	}

	public void ImpactWall()
	{
		scrptSound.PlaySoundOneShot("BossExplodeDoor");
		scrptParticle.CreateParticle(GST_Particle.eParticles.BossSpark, trsfDrillPoint.position);
		scrptVariableStore.scrptCamera.ShakeCamera(0.7f, 0.5f);
	}

	public void FallRocksAttack()
	{
		Debug.Log("FIRE ROCKS");
		if (this.scrptWeanponRocks != null)
		{
			// FireOnce gets the layer index of EnvEnemy here.
			this.scrptWeanponRocks.FireOnce(LayerMask.NameToLayer("EnvEnemy"));
		}
	}

	/// <summary>
	/// Attacks 1 and 2 only play while the drill is alive: if it is destroyed, the clip is stopped
	/// now and again in LateUpdate.
	/// </summary>
	public void Attack1Start()
	{
		if (!bDrillerAlive)
		{
			bStopCurrent = true;
			transform.animation.Stop();
		}
	}
	public void Attack2Start()
	{
		if (!bDrillerAlive)
		{
			bStopCurrent = true;
			transform.animation.Stop();
		}
	}
	/// <summary>
	/// Attack 3 is the reverse: it only plays after the drill is destroyed, and its stop waits for
	/// LateUpdate.
	/// </summary>
	public void Attack3Start()
	{
		if (bDrillerAlive)
		{
			bStopCurrent = true;
		}
	}

	bool bStopCurrent = false;
	/// <summary>
	/// Unity runs LateUpdate after the frame's Update and animation step, so a stop requested by an
	/// event takes effect after the clip has been advanced that frame.
	/// </summary>
	private void LateUpdate()
	{
		if (bStopCurrent)
		{
			bStopCurrent = false;
			transform.animation.Stop();
		}
	}

	public void StartWeapon1()
	{
		if (this.scrptWeapon1 != null)
		{
			// Cannon sway runs only while weapon one fires, and only when weapon one is assigned.
			bTilting = true;
			this.scrptWeapon1.Fire(true, this.iBulletLayer);
		}
	}

	public void StopWeapon1()
	{
		if (this.scrptWeapon1 != null)
		{
			bTilting = false;
			this.scrptWeapon1.Fire(false, this.iBulletLayer);
		}
	}

	public void DisableLight()
	{
		goLightPlane.SetActiveRecursively(false);
	}

	public void StartWeapon2()
	{
		// The eye light turns on even if weapon two is unassigned.
		goLightPlane.SetActiveRecursively(true);
		if (this.scrptWeapon2 != null)
		{
			this.scrptWeapon2.Fire(true, this.iBulletLayer);
		}
	}

	public void StopWeapon2()
	{
		goLightPlane.SetActiveRecursively(false);
		if (this.scrptWeapon2 != null)
		{
			this.scrptWeapon2.Fire(false, this.iBulletLayer);
		}
	}
	#endregion
}
