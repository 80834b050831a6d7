/*
 * Fires pooled bullets through a state machine stepped in LateUpdate. Spawn leads to CanFire,
 * CanFire goes to Firing while the trigger is held and ammo remains, and Firing goes to Reload for
 * fCurFireRate seconds or to Idle when ammo runs out. Fire sets the held trigger, with a lock time
 * and one shot per press for non-AI, non-burst callers; FireOnce shoots one volley at once. iState
 * reports the phase to callers.
 */
using UnityEngine;

public class AI_Weapon : AI_GameElement
{
	public int	iInitialNbMunition;
	public int	iNbMunition;
	public float fFireRate;
	public float fFireRateEnemy;
	
	//Liste Munition
	public GST_PoolManager.eObjectInPool[]	eEnumBullets;
	
	//Liste de Place de munitions
	public Transform[]					trsfBulletPositions;
	
	private AI_Bullet	scrptBullet;
	
	public int		iKindOfWeapon;
	public string	sName;
	
	private delegate void	FState();
	private FState	StateMethod;
	
	public bool bBurstWeapon;
	private float fLastShootTime;
	
	
	private bool	bIsTriggerReleased = true;
	private float	fTimerFirerate;
	private bool	bHasToFire;
	private int		iNbBullet;
	private int		iState;
	private int		iLayerBullet;
	private float	fCurFireRate;
	
	public float	fLockTimer = 0.2f;
	
	
	private Transform		trsfAim;
	private int				iCurrentBullet;
	public  bool			bCircleFire;
	
	
	//State = -1 for Idle, 0 for Reloading, 1 for Can Fire
	void	Start()
	{
		// Whatever iNbMunition holds at start becomes the refill amount for Reset and
		// CallBeforeDestroy.
		iInitialNbMunition = iNbMunition;
		// The count of bullet types sets how many muzzles are used, so trsfBulletPositions needs
		// at least as many entries.
		iNbBullet = eEnumBullets.Length;
		iState = 1;
		StateMethod = new FState(EnterSpawn);
	}
	public void	PickWeapon(Transform _trsfAim)
	{
		trsfAim = _trsfAim;
	}
	
	public override void	Reset()
	{
		collider.enabled = true;
		iNbMunition = iInitialNbMunition;
		iState = 1;
		StateMethod = new FState(EnterSpawn);
	}
	protected override void	CallBeforeDestroy()
	{
		transform.Translate(new Vector3(0, 0, -50));
		iNbMunition = iInitialNbMunition;
		base.CallBeforeDestroy();
		bHasToFire = false;
		StateMethod = new FState(EnterCanFire);
	}
	
	
	public int		Fire(bool _b, int _iLayer, bool _isAI = true)
	{
		if(_isAI == false)
		{
			// A press within fLockTimer seconds of the last accepted shot returns 0 and changes
			// nothing.
			if(_b == true && Time.time - fLastShootTime < fLockTimer)
				return 0;
			if(bBurstWeapon == false)
			{
				if(_b == true)
				{
					// A non-burst weapon fires once per press, and a false call must release the
					// trigger before the next press fires.
					if(bIsTriggerReleased == true)
					{
						bIsTriggerReleased = false;
						fLastShootTime = Time.time;
						FireOnce(_iLayer);
					}
					else
						return 0;
				}
				else
				{
					bIsTriggerReleased = true;
				}
			}
			else
				bHasToFire = _b;
		}
		else
			bHasToFire = _b;
		
		iLayerBullet = _iLayer;
		// Layer 20 selects fFireRateEnemy as the reload time; every other layer uses fFireRate.
		if(_iLayer == 20)
			fCurFireRate = fFireRateEnemy;
		else
			fCurFireRate = fFireRate;
		
		return iState;
	}
	
	
	public int		FireOnce(int _iLayer)
	{
		iLayerBullet = _iLayer;
		if(_iLayer == 20)
			fCurFireRate = fFireRateEnemy;
		else
			fCurFireRate = fFireRate;

		// Fires one volley immediately, regardless of state but not without ammo, and then clears
		// the held trigger so the state machine does not fire again.
		bHasToFire = true;
		if(iNbMunition != 0)
			Firing();
		// Firing has already switched the state to Reload or Idle, so the normal rate applies
		// after this shot.
		bHasToFire = false;
		
		return iState;
	}
	
	
	void LateUpdate()
	{
		StateMethod();
	}
	
	
	void	EnterSpawn()
	{
		StateMethod = new FState(Spawn);
	}
	void	Spawn()
	{
		StateMethod = new FState(EnterCanFire);
	}
	
	
	void	EnterIdle()
	{
		iState = -1;
		StateMethod = new FState(Idle);
		StateMethod.Invoke();
	}
	void	Idle()
	{
	}
	
	
	
	void	EnterReload()
	{
		iState = 0;
		fTimerFirerate = 0;
		StateMethod = new FState(Reload);
		StateMethod.Invoke();
	}
	void	Reload()
	{
		fTimerFirerate += Time.deltaTime;
		if(fTimerFirerate >= fCurFireRate)
		{
			fTimerFirerate = 0;
			StateMethod = new FState(EnterCanFire);
			// CanFire runs in this frame, but a held trigger starts Firing only on the next
			// LateUpdate.
			StateMethod.Invoke();
		}
	}
	
	
	void	EnterCanFire()
	{
		iState = 1;
		StateMethod = new FState(CanFire);
		StateMethod.Invoke();
	}
	void	CanFire()
	{
		if(bHasToFire == true)
		{
			// A negative count means unlimited ammo: it passes here, is never decremented and
			// never reaches zero.
			if(iNbMunition > 0 || iNbMunition <= -1)
			{
				StateMethod = new FState(EnterFiring);
			}
		}
	}
	
	
	
	void	EnterFiring()
	{
		iState = 0;
		StateMethod = new FState(Firing);
		StateMethod.Invoke();
	}
	void	Firing()
	{
		int		i;
		
		if(iNbMunition > 0)
			iNbMunition--;
		
		if(bCircleFire == false)
		{
			// One bullet per type leaves its matching muzzle; only muzzle 0 takes trsfAim's
			// rotation, once PickWeapon has set it.
			for(i = 0; i < iNbBullet; i++)
			{
				scrptBullet = (AI_Bullet)scrptPoolManager.GetObject(eEnumBullets[i]);
				scrptBullet.transform.position = trsfBulletPositions[i].position;
				
				if(i == 0 && trsfAim != null)
					scrptBullet.transform.rotation = trsfAim.rotation;
				else
					scrptBullet.transform.rotation = trsfBulletPositions[i].rotation;
					
				scrptBullet.gameObject.SetActiveRecursively(true);
				scrptBullet.Fire(iLayerBullet, trsfCenter);
			}
		}
		else
		{
			scrptBullet = (AI_Bullet)scrptPoolManager.GetObject(eEnumBullets[iCurrentBullet]);
			scrptBullet.transform.position = trsfBulletPositions[iCurrentBullet].position;
				
			if(iCurrentBullet == 0 && trsfAim != null)
				scrptBullet.transform.rotation = trsfAim.rotation;
			else
				scrptBullet.transform.rotation = trsfBulletPositions[iCurrentBullet].rotation;
					
			scrptBullet.gameObject.SetActiveRecursively(true);
			scrptBullet.Fire(iLayerBullet, trsfCenter);
			
			// Circle fire uses one muzzle per volley in turn; with 3 muzzles the order is 0, 1, 2,
			// 0.
			iCurrentBullet++;
			if(iCurrentBullet >= iNbBullet)
				iCurrentBullet = 0;
		}

		// After the last round the weapon goes Idle with iState -1 until Reset or
		// CallBeforeDestroy refills it.
		if(iNbMunition != 0)
		{
			StateMethod = new FState(EnterReload);
			StateMethod.Invoke();
		}
		else
		{
			StateMethod = new FState(EnterIdle);
			StateMethod.Invoke();
		}
	}
	
	
	public void	Destroy()
	{
		CallBeforeDestroy();
		return ;
	}
	
	public int	KindOfWeapon
	{
		get { return iKindOfWeapon; }
	}
	
	public string	Name
	{
		get { return sName; }
	}
}
