/*
 * Runs the turret as a state machine stepped in LateUpdate. A sphere trigger on trsfPlacer relays
 * enter and exit through an added AI_TriggerEventListener, and those calls set or clear the target
 * and switch between Idle and Follow. Follow moves to Fire when aimed with a clear ray, and Fire
 * falls back to Follow when either test fails. evtDie from the life handler calls Die, and
 * bDestroyed then blocks damage and triggers until DelayDestroy ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Turret that turns toward the player, waits fSpotTime, fires only with a clear line of sight and
/// near alignment, and is removed 2 seconds after dying.
/// </summary>
public class AI_Turret1 : AI_GameElement
{
	private delegate void	FState();
	private FState			StateMethod;
	
	public Transform		trsfPlacer;
	private Transform		trsfTarget;
	
	private GST_LifeHandler	gstLifeHandler;
	private SphereCollider	colSphere;
	
	public bool				bTriggerFront;
	public float			fTriggerRadius;
	public float			fLookAtSpeed;
	
	public float			fSpotTime;
	private float			fSpottedTime;
	
	private Vector3			vDirBetweenTargetAndTurret;
	
	public AI_Weapon		scrptWeapon;
	
	public GST_Particle.eParticles	eParticuleDie;
	public GST_Particle.eParticles	eParticuleTakeDamage;
	private int				iBulletLayer;
	private int				iPlayerLayerMask;
	private int				iEnvironmentLayerMask;
	private int				iCheckingLayermask;
	
	
	public string			sSoundDie;
	public string			sSoundHit;
	private	TWEAK_Sound		scrptSound;
	
	private Transform		trsfAnchor;
	
	private bool			bDestroyed;
	
	
	void	Start()
	{
		trsfAnchor = GST_StaticFunctions.getChildByName(gameObject, "AnchorPosition").transform;
		iBulletLayer = LayerMask.NameToLayer("BulletEnemy");
		// Raycast masks are bit masks, so the layer indices are shifted; iBulletLayer stays a plain
		// layer index because it is passed to bullets.
		iPlayerLayerMask = 1 << LayerMask.NameToLayer("Player");
		iEnvironmentLayerMask = 1 << LayerMask.NameToLayer("Environment");
		iCheckingLayermask = iEnvironmentLayerMask | iPlayerLayerMask;
		
		StateMethod = EnterIdle;
		
		
		scrptSound = gameObject.GetComponent<TWEAK_Sound>();
		if(scrptSound != null)
		{
			scrptSound.CreateSoundInMap(gameObject, sSoundDie);
			scrptSound.CreateSoundInMap(gameObject, sSoundHit);
		}
		
		// Without trsfPlacer the turret's own transform rotates and carries the trigger.
		if(trsfPlacer == null)
			trsfPlacer = transform;
		
		colSphere = trsfPlacer.gameObject.AddComponent<SphereCollider>();
		colSphere.isTrigger = true;
		colSphere.radius = fTriggerRadius;
		
		// The sphere may sit on another object, so its events reach this script only through the
		// listener.
		AI_TriggerEventListener	scrptTriggerListener = trsfPlacer.gameObject.AddComponent<AI_TriggerEventListener>();
		scrptTriggerListener.scrptListener = this;
		
		
		if(bTriggerFront)
		{
			// Local -Y is the side the turret aims along, since LookAtTarget treats the target as
			// aligned when it lies opposite trsfPlacer.up; the Rigidbody is added only in this
			// case.
			colSphere.center = new Vector3(0, -fTriggerRadius, 0);
			Rigidbody	rdby = trsfPlacer.gameObject.AddComponent<Rigidbody>();
			rdby.isKinematic = true;
			rdby.useGravity = false;
		}
		
		gstLifeHandler = GetComponent<GST_LifeHandler>();
		gstLifeHandler.evtDie += Die;
	}
	
	
	void LateUpdate()
	{
		StateMethod();
	}
	
	
	public override void	TakeDamage(int _damage, Vector3 _damagePosition)
	{
		// While destroyed, hits play no sound or particle and cost no life.
		if(!bDestroyed)
		{
			if(scrptSound != null)
				scrptSound.PlaySoundOneShot(sSoundHit);
			scrptVariableStore.scrptParticle.CreateParticle(eParticuleTakeDamage, _damagePosition);
			
			gstLifeHandler.LoseLife(_damage);
		}
		
	}
	
	public void			Die(System.Object sender)
	{
		if(scrptSound != null)
			scrptSound.PlaySoundOneShot(sSoundDie);
		
		MeshRenderer[]	render = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer rdr in render)
			rdr.enabled = false;
		
		scrptWeapon.enabled = false;
		scrptWeapon.Fire(false, iBulletLayer);
		trsfTarget = null;
		// Invoking EnterIdle at once puts the turret in Idle within this call.
		StateMethod = EnterIdle;
		StateMethod.Invoke();
		bDestroyed = true;
		scrptVariableStore.scrptParticle.CreateParticle(eParticuleDie, transform.position);
			
		StartCoroutine(DelayDestroy());
	}
	/// <summary>
	/// After 2 seconds the turret is shown again and the weapon re-enabled, so that a pooled one is
	/// ready for its next use; base cleanup then pools or removes it.
	/// </summary>
	IEnumerator	DelayDestroy()
	{
		yield return new WaitForSeconds(2);
		
		bDestroyed = false;
		MeshRenderer[]	render = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer rdr in render)
			rdr.enabled = true;
		
		scrptWeapon.enabled = true;
		
		CallBeforeDestroy();
	}
	
	
	float	LookAtTarget()
	{
		if(trsfTarget != null)
		{
			Quaternion rotTmp = Quaternion.LookRotation(trsfTarget.position - trsfPlacer.position, Vector3.forward);
			// Zeroing x and y keeps only the z and w parts of the look rotation, so trsfPlacer
			// turns about the Z axis only.
			rotTmp.x = 0;	rotTmp.y = 0;
			trsfPlacer.rotation	= Quaternion.Slerp(trsfPlacer.rotation, rotTmp, Time.deltaTime * fLookAtSpeed);
			
			// The result is the aim error in the XY plane; callers treat 5 degrees or less as
			// aimed.
			return Vector2.Angle(trsfPlacer.up, trsfPlacer.position - trsfTarget.position);
		}
		
		return 0;
	}
	bool	IsSeeingPlayer()
	{
		RaycastHit	hit;
		
		// One unit is added so the ray can reach the player's collider around trsfCenter; e.g. a
		// target 8 units away gives a 9-unit ray.
		float fDistDisplayRay = Vector3.Distance(scrptWeapon.trsfBulletPositions[0].position, trsfTarget.position) + 1;
		if(Physics.Raycast(scrptWeapon.trsfBulletPositions[0].position, trsfTarget.position - scrptWeapon.trsfBulletPositions[0].position, out hit, fDistDisplayRay, iCheckingLayermask))
		{
			// Only the first hit on the Environment or Player layers counts, so a wall in between
			// gives false.
			if(hit.collider.gameObject.tag == "Player")
				return true;
		}
		
		return false;
	}
	
	
	public override void	TriggerEnter(Collider _col)
	{
		if(!bDestroyed && trsfTarget == null && _col.tag == "Player")
		{
			AI_GameElement	scrptTarget = _col.gameObject.GetComponent<AI_GameElement>();
			if(scrptTarget != null)
			{
				trsfTarget = scrptTarget.trsfCenter;
			}
			// Each new target restarts the spot delay, and EnterFollow runs Follow in the same
			// frame.
			fSpottedTime = fSpotTime;
			StateMethod = new FState(EnterFollow);
		}
	}
	public override void	TriggerExit(Collider _col)
	{
		if(!bDestroyed && _col.tag == "Player")
		{
			trsfTarget = null;
			fSpottedTime = fSpotTime;
			scrptWeapon.Fire(false, iBulletLayer);
			StateMethod = new FState(EnterIdle);
		}
	}
	
	
	void	EnterIdle()
	{
		StateMethod = new FState(Idle);
		StateMethod.Invoke();
	}
	void	Idle()
	{
	}
	
	
	void	EnterFollow()
	{
		StateMethod = new FState(Follow);
		StateMethod.Invoke();
	}
	void	Follow()
	{
		if(trsfTarget && !bDestroyed)
		{
			// The turret does not turn during the spot delay, because LookAtTarget is only reached
			// after fSpottedTime drops below zero; fSpotTime 1 gives about a second of stillness.
			fSpottedTime -= Time.deltaTime;
			if(fSpottedTime < 0)
			{
				if(IsSeeingPlayer())
				{
					Debug.Log("SEE PLAYER");
					// LookAtTarget both turns the turret and returns the aim error, so it turns
					// every frame whether or not the ray hits.
					if(LookAtTarget() <= 5)
					{
						Debug.Log("ENTER FIRE");
						StateMethod = new FState(EnterFire);
					}
				}
				else LookAtTarget();
			}			
		}
	}
	
	
	void	EnterFire()
	{
		Debug.Log("SHOOT");
		StateMethod = new FState(Fire);
		scrptWeapon.Fire(true, iBulletLayer);
		StateMethod.Invoke();
	}
	void	Fire()
	{
		Debug.Log("SHOOT");
		if(trsfTarget == null)
		{
			Debug.Log("FIRE");
			scrptWeapon.Fire(false, iBulletLayer);
		}
		else if(LookAtTarget() > 5 || !IsSeeingPlayer())
		{
			// Out of sight or alignment the trigger is released until Follow sees the target again.
			scrptWeapon.Fire(false, iBulletLayer);
			// fSpottedTime is not reset here, so Follow resumes aiming at once instead of waiting
			// fSpotTime again.
			StateMethod = new FState(EnterFollow);
		}
	}
}
