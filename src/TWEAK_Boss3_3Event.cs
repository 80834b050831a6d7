/*
 * Runs the scripted side of a boss fight. Start lays out twenty pivot children in a circle and,
 * through base.Start, registers the boss sounds and starts the ambient loop. The public methods
 * are hooks that other code calls to play sounds, release steam, start or stop both weapons, spawn
 * helpers and switch the music. Update tears the fight down once the boss's alive flag turns
 * false. enemiesSpawned is allocated only after base.Start returns.
 */
using UnityEngine;
using System.Collections;

public class TWEAK_Boss3_3Event : TWEAK_BossEvent {
	
	/// <summary>
	/// Layer index passed to both weapons whenever they start or stop firing.
	/// </summary>
	private int iBulletLayer;
	private GST_Particle scrptParticle;
		
	public Transform [] trsfSteam;
	
	private AudioSource asFlyLoop;
	private AudioSource asSpaceLoop;
	
	private Transform SolarPivot;

	public TWEAK_Spawner[] enemySpawners;
	private ArrayList enemiesSpawned;
	
	private bool bRunning;
		
	public TWEAK_Boss3_3Event() {  }

	// Use this for initialization
	public override void Start () {
		iBulletLayer = LayerMask.NameToLayer("BulletEnemy");		
		scrptParticle = GST_StaticFunctions.GetVariableStore().scrptParticle;
		
		SolarPivot = GST_StaticFunctions.getChildByName(gameObject, "SolarLaser").transform;
		
		bRunning = true;
		
		PlaceSolarPivots();
		
		base.Start();
		
		enemiesSpawned = new ArrayList();
	}
	
	protected void PlaceSolarPivots() {
		
		// The angle steps by 18 degrees at radius 2, so the twenty pivots cover a full circle:
		// SolarPivot1 moves by (2,0,0) and SolarPivot6 (90 degrees) by (0,2,0). The offset is
		// added to each pivot's existing local position. The rotation uses the angle after it has
		// advanced, so SolarPivot1 gets a Y rotation of 18.
		float fAngleMax = 0;
		float fDistance = 2;
		
		for(int i = 1; i <= 20; ++i) {
			
			Transform trfPivot = GST_StaticFunctions.getChildByName(gameObject, "SolarPivot" + i).transform;
			
			Vector3 vPoint = new Vector3(
				Mathf.Cos(fAngleMax * Mathf.PI / 180) * fDistance,
				Mathf.Sin(fAngleMax * Mathf.PI / 180) * fDistance,
				0);
			
			fAngleMax += 18;
			
			trfPivot.localPosition += vPoint;
			trfPivot.rotation = Quaternion.Euler (new Vector3 (0, fAngleMax, 90));
		}
		
	}

	protected override void InitSounds() {
		if(scrptSound != null) {
			asFlyLoop = scrptSound.CreateSoundInMap(gameObject, "CoohagFlyLoop", true, 0.5f);
			scrptSound.CreateSoundInMap(gameObject, "CoohagLaugh1", false, 1);
			scrptSound.CreateSoundInMap(gameObject, "impact_steam", false, 1);
			scrptSound.CreateSoundInMap(gameObject, "CoohagLaugh2", false, 1);
			scrptSound.CreateSoundInMap(gameObject, "CoohagPass", false, 1);
			asSpaceLoop = scrptSound.CreateSoundInMap(gameObject, "CoohagSpaceLoop", true, 1);
			scrptSound.CreateSoundInMap(gameObject, "CoohagStart", false, 1);
			scrptSound.CreateSoundInMap(gameObject, "CoohagScream", false, 1);
		}
		StartAmbiant();
	}
	public void StartAmbiant() {
		asSpaceLoop.Play();
	}
	public void StartFly() {
		StopFlyLoop();
		scrptSound.PlaySound("CoohagStart");
	}
	public void FlyLoop() {
		asFlyLoop.Play();
	}
	public void StopFlyLoop() {
		asFlyLoop.Stop();
	}
	public void Laugh1() {
		scrptSound.PlaySoundOneShot("CoohagLaugh1");
	}
	public void Laugh2() {
		scrptSound.PlaySoundOneShot("CoohagLaugh2");
	}
	public void Pass() {
		scrptSound.PlaySoundOneShot("CoohagPass");
	}
	public void Steam() {
		scrptSound.PlaySoundOneShot("impact_steam");
		
		// One short steam burst per transform, created at that transform and attached to it.
		foreach (Transform trsfTmp in trsfSteam) {
			scrptParticle.CreateParticle(GST_Particle.eParticles.SteamShort, trsfTmp.position, trsfTmp.rotation, trsfTmp);
		}
	}
	
	void Update() {
		// Puts the laser pivot back to world identity rotation every frame, whatever its parents
		// do.
		SolarPivot.rotation = Quaternion.Euler(new Vector3(0,0,0));
		// bRunning turns false after the first pass, so this teardown runs only once after the
		// boss dies.
		if (bRunning && !scrptBoss.bAlive) {
			KilledSpawned();
			StopWeapon1();
			StopWeapon2();
			
			asSpaceLoop.Stop();
			StopFlyLoop();
			
			bRunning = false;
		}
	}
	
	public void StartWeapon1() {
		if(scrptWeapon1 != null) {
			scrptWeapon1.Fire(true, iBulletLayer, true);
		}
	}
	public void StopWeapon1() {
		if(scrptWeapon1 != null) {
			scrptWeapon1.Fire(false, iBulletLayer, true);
		}
	}
	public void StartWeapon2() {
		if(scrptWeapon2 != null) {
			scrptWeapon2.Fire(true, iBulletLayer, true);
		}
	}
	public void StopWeapon2() {
		if(scrptWeapon2 != null) {
			scrptWeapon2.Fire(false, iBulletLayer, true);
		}
	}
	public void SpawnEnemies() {
		foreach (TWEAK_Spawner scrptTmp in enemySpawners) {
			scrptTmp.ExtraSpawn();
			
			// Records the object each spawner just produced, so KilledSpawned can remove it later.
			enemiesSpawned.Add(scrptTmp.LastObjectSpawned);
		}
	}
	public void KillScream() {
		scrptSound.PlaySound("CoohagScream");
	}
	public void KilledSpawned() {
		foreach (GameObject goTmp in enemiesSpawned) {
			// Each recorded object needs an AI_Biped component. The list is then replaced, so a
			// later call does not kill the same objects again.
			goTmp.GetComponent<AI_Biped>().InstantKill();
		}
		
		enemiesSpawned = new ArrayList();
	
	}
	
	public void StartBattleMusic() {
		scrptVariableStore.scrptMusicManager.SetMusicBattle();
	}
}
