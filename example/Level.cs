using UnityEngine;

/// <summary>
/// Builds in code what a scene of the game holds. The particle and bullet prefabs are blank
/// placeholders: the art is missing.
/// </summary>
public static class Level
{
	//METHODS

	public static GameObject Child( GameObject _goParent, string _sName )
	{
		GameObject goChild = new GameObject( _sName );
		goChild.transform.parent = _goParent.transform;
		goChild.transform.localPosition = Vector3.zero;
		return goChild;
	}


	public static GST_CameraFollow Camera()
	{
		GameObject goCamera = new GameObject( "Main Camera" );
		goCamera.tag = "MainCamera";
		goCamera.transform.position = new Vector3( 0, 2, -10 );
		goCamera.AddComponent<Camera>();
		return goCamera.AddComponent<GST_CameraFollow>();
	}


	/// <summary>
	/// The store with its managers; the camera must stand already.
	/// </summary>
	public static GST_VariableStore Store()
	{
		GameObject goStore = new GameObject( "Store" );
		GST_Particle scrptParticle = goStore.AddComponent<GST_Particle>();
		GST_PoolManager scrptPool = goStore.AddComponent<GST_PoolManager>();
		goStore.AddComponent<GST_Input>();
		goStore.AddComponent<GST_MusicManager>();
		goStore.AddComponent<GST_StatManager>();
		goStore.AddComponent<GST_Hud>();
		goStore.AddComponent<GST_Game>();
		goStore.AddComponent<GST_DataSecret>();
		goStore.AddComponent<GST_DataManager>();
		GST_VariableStore scrptStore = goStore.AddComponent<GST_VariableStore>();

		scrptParticle.goParticles = new GameObject[3];
		scrptParticle.goParticles[(int)GST_Particle.eParticles.SteamShort] = Blank( "SteamShort" );
		scrptParticle.goParticles[(int)GST_Particle.eParticles.BossSpark] = Blank( "BossSpark" );

		GameObject goBullet = new GameObject( "Bullet" );
		goBullet.AddComponent<SphereCollider>().isTrigger = true;
		goBullet.AddComponent<AI_Bullet>().fSpeed = 10.0f;
		scrptPool.goPrefabs = new GameObject[] { Host.MakePrefab( goBullet ) };

		return scrptStore;
	}


	private static GameObject Blank( string _sName )
	{
		GameObject goParticle = new GameObject( _sName );
		goParticle.AddComponent<ParticleEmitter>();
		goParticle.AddComponent<ParticleRenderer>();
		return Host.MakePrefab( goParticle );
	}


	/// <summary>
	/// A weapon on a child of the owner, firing bullets from one mount along the mount's forward axis.
	/// </summary>
	public static AI_Weapon Weapon( GameObject _goOwner, Quaternion _qMount )
	{
		GameObject goWeapon = Child( _goOwner, "Weapon" );
		GameObject goMount = Child( goWeapon, "Mount" );
		goMount.transform.localRotation = _qMount;

		AI_Weapon scrptWeapon = goWeapon.AddComponent<AI_Weapon>();
		scrptWeapon.eEnumBullets = new GST_PoolManager.eObjectInPool[] { GST_PoolManager.eObjectInPool.Bullet };
		scrptWeapon.trsfBulletPositions = new Transform[] { goMount.transform };
		scrptWeapon.iNbMunition = -1;
		scrptWeapon.fFireRate = 0.2f;
		scrptWeapon.fFireRateEnemy = 1.0f;
		return scrptWeapon;
	}


	/// <summary>
	/// The player with three lives, its armour, its weapon, followed by the main camera.
	/// </summary>
	public static AI_Biped Player( Vector3 _vPosition )
	{
		GameObject goPlayer = new GameObject( "Player" );
		goPlayer.tag = "Player";
		goPlayer.layer = LayerMask.NameToLayer( "Player" );
		goPlayer.transform.position = _vPosition;
		goPlayer.AddComponent<SphereCollider>();
		goPlayer.AddComponent<GST_HeroLifeHandler>().iLife = 3;

		GST_ArmorManager scrptArmor = goPlayer.AddComponent<GST_ArmorManager>();
		scrptArmor.goArmor1.Add( Child( goPlayer, "Armor1" ) );
		scrptArmor.goArmor2.Add( Child( goPlayer, "Armor2" ) );
		scrptArmor.goArmor3.Add( Child( goPlayer, "Armor3" ) );
		scrptArmor.eParticleCreate = GST_Particle.eParticles.BossSpark;
		scrptArmor.eParticleDestroy = GST_Particle.eParticles.SteamShort;

		AI_Biped scrptBiped = goPlayer.AddComponent<AI_Biped>();
		scrptBiped.scrptWeapon = Weapon( goPlayer, Quaternion.identity );
		goPlayer.AddComponent<AI_Player>();
		goPlayer.AddComponent<TWEAK_CameraOffSetRelayer>();

		UnityEngine.Camera.main.GetComponent<GST_CameraFollow>().trsfTarget = goPlayer.transform;
		return scrptBiped;
	}


	/// <summary>
	/// An item or a secret, with its trigger, renderer and sounds.
	/// </summary>
	public static T Pickup<T>( Vector3 _vPosition ) where T : AI_Item
	{
		GameObject goItem = new GameObject( typeof( T ).Name );
		goItem.transform.position = _vPosition;
		goItem.AddComponent<SphereCollider>().isTrigger = true;
		goItem.AddComponent<MeshRenderer>();
		goItem.AddComponent<TWEAK_Sound>();

		T scrptItem = goItem.AddComponent<T>();
		scrptItem.eParticleTake = GST_Particle.eParticles.BossSpark;
		return scrptItem;
	}


	/// <summary>
	/// A turret whose placer carries the weapon; the mount fires along the placer's -y, its aim.
	/// </summary>
	public static AI_Turret1 Turret( Vector3 _vPosition )
	{
		GameObject goTurret = new GameObject( "Turret" );
		goTurret.transform.position = _vPosition;
		goTurret.AddComponent<MeshRenderer>();
		goTurret.AddComponent<TWEAK_Sound>();
		goTurret.AddComponent<GST_LifeHandler>().iLife = 2;
		Child( goTurret, "AnchorPosition" );

		AI_Turret1 scrptTurret = goTurret.AddComponent<AI_Turret1>();
		scrptTurret.scrptWeapon = Weapon( goTurret, Quaternion.Euler( 90, 0, 0 ) );
		scrptTurret.trsfPlacer = scrptTurret.scrptWeapon.transform;
		scrptTurret.fTriggerRadius = 6.0f;
		scrptTurret.fLookAtSpeed = 5.0f;
		scrptTurret.fSpotTime = 0.5f;
		scrptTurret.sSoundHit = "turret_hit";
		scrptTurret.sSoundDie = "turret_die";
		scrptTurret.eParticuleDie = GST_Particle.eParticles.BossSpark;
		return scrptTurret;
	}
}
