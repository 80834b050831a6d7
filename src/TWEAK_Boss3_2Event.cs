/*
 * Runs a drilling boss's eye burst, drill particles, and drill and motor loop sounds from
 * animation events and from two boss events. When the main hitable zone becomes active, the drill
 * sound stops and later skipAnim events advance the boss to its next animation. When the boss
 * dies, the eye and motors go quiet.
 */
using UnityEngine;

public class TWEAK_Boss3_2Event : TWEAK_BossEvent
{
	public GameObject goEyeRayBurst;
	public GameObject[] goDrillParticles;

	/// <summary>
	/// Set once by HitableActiveListener and never cleared, so every later skipAnim advances the
	/// animation.
	/// </summary>
	private bool needSkip;

	// sound
	private AudioSource asDrillLoop;
	private AudioSource asMotorLoopSlow;
	private AudioSource asMotorLoopFast;
	private AudioSource asDrillImpact;
	private AudioSource asBurst;

	public override void Start()
	{
		base.Start();
		// redEyeOff uses asBurst, so InitSounds must have created it by this point.
		redEyeOff();

		// Listeners are added and never removed in this class.
		scrptBoss.OnMainHitableActive += new BossEvent(HitableActiveListener);
		scrptBoss.OnBossDie += new BossEvent(BossDieListener);

		StopAllDrillParticle();
	}

	protected override void InitSounds()
	{
		if (scrptSound != null)
		{
			scrptSound.CreateSoundInMap(gameObject, "BossDrillStart", false, 0.5f);
			scrptSound.CreateSoundInMap(gameObject, "BossDrillStop", false, 0.5f);
			asDrillLoop = scrptSound.CreateSoundInMap(gameObject, "BossDrillLoop", true, 0.5f);
			asMotorLoopFast = scrptSound.CreateSoundInMap(gameObject, "BossMotorLoopFast", true, 1);
			asMotorLoopSlow = scrptSound.CreateSoundInMap(gameObject, "BossMotorLoopSlow", true, 1);
			// Created looping, then set to non-looping so each Play sounds the impact once.
			asDrillImpact = scrptSound.CreateSoundInMap(gameObject, "BossStep3", true, 2);
			asDrillImpact.loop = false;
			asBurst = scrptSound.CreateSoundInMap(gameObject, "CoohagFlyLoop", true, 1);
		}
	}

	private void Update()
	{

	}
	#region AnimationEvents

	public void redEyeOn()
	{
		goEyeRayBurst.SetActiveRecursively(true);
		asBurst.Play();
	}

	public void redEyeOff()
	{
		goEyeRayBurst.SetActiveRecursively(false);
		asBurst.Stop();
	}

	public void skipAnim()
	{
		if (needSkip)
		{
			scrptBoss.nextAnim();
		}
	}

	public void HitableActiveListener(object sender)
	{
		needSkip = true;
		DrillStop();
	}

	public void BossDieListener(object sender)
	{
		redEyeOff();
		MotorStop();
	}

	public void ShowDrillParticle(int drillIndex)
	{
		Debug.Log("drillIndex:" + drillIndex);
		// Only indices 0 to 3 are used, so goDrillParticles needs at least four entries. A drill
		// whose parent object is inactive gets neither particles nor sound.
		if (drillIndex >= 0 && drillIndex < 4 && goDrillParticles[drillIndex].transform.parent.gameObject.active)
		{
			goDrillParticles[drillIndex].SetActiveRecursively(true);
			asDrillImpact.Play();
		}
	}

	public void HideDrillParticle(int drillIndex)
	{
		Debug.Log("drillIndex:" + drillIndex);
		if (drillIndex >= 0 && drillIndex < 4)
		{
			goDrillParticles[drillIndex].SetActiveRecursively(false);
		}
	}

	public void StartAllDrillParticle()
	{
		for (int i = 0; i < 4; i++)
		{
			if (goDrillParticles[i].transform.parent.gameObject.active)
			{
				goDrillParticles[i].SetActiveRecursively(true);
			}
		}
		asDrillImpact.Play();
	}

	public void StopAllDrillParticle()
	{
		for (int i = 0; i < 4; i++)
		{
			goDrillParticles[i].SetActiveRecursively(false);
		}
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

	/// <summary>
	/// AudioSource.Play restarts the fast loop from its start if it is already playing.
	/// </summary>
	public void MotorFast()
	{
		asMotorLoopSlow.Stop();
		asMotorLoopFast.Play();
	}

	public void MotorSlow()
	{
		asMotorLoopSlow.Play();
		asMotorLoopFast.Stop();
	}
	#endregion
}
