/*
 * Collectible that bobs and spins while bFlying and is picked when a Player-tagged collider enters
 * its trigger. Picking hides every child renderer and disables the collider. An item without
 * bRepop is removed after two seconds, while one with bRepop waits fRepopSecondsInterval, then
 * shows again and resumes bobbing. StateMethod holds the current step: GoDown and GoUp alternate
 * for the bob, and WaitForRepop replaces them while the item is hidden. An optional idle particle
 * follows the item's enabled state and its visibility.
 */
using UnityEngine;
using System.Collections;

public class AI_Item : AI_GameElement
{

	//PUBLIC

	public string			sSoundFound		= "item_found";

    public GST_Particle.eParticles		eParticleTake;
	
	public GST_Particle.eParticles		eParticleIdle;

	public bool				bFlying			= true;

	public bool				bRepop			= false;		// if true, item reappears fRepopSecondsInterval after taken

	public float			fRepopSecondsInterval = 30.0f;		// used if bRepop is true
	

    //PROTECTED

    protected GameObject    	goCurGameObject;

    protected Transform     	trsfCurrentTransform;

    /// <summary>
    /// Bob speed in units per second; with the 0.2 amplitude, a full sweep of 0.4 units takes about
    /// 1.33 seconds.
    /// </summary>
    protected float         	fOscillationStep = 0.3f;

    protected float         	fOscillationAmplitude = 0.2f;

    protected GST_Particle  	gstParticle;

    protected GameObject    	goParticleIdle;

    protected TWEAK_Sound		scrptSound;


	//PRIVATE

	protected FState       	StateMethod;

	protected delegate void	FState();

    /// <summary>
    /// Height recorded at Start; the bob stays within fOrigin plus or minus fOscillationAmplitude.
    /// </summary>
    private float			fOrigin;

    /// <summary>
    /// Tracks whether the component is enabled, so that DoRepop can restore the idle particle to
    /// match.
    /// </summary>
    private bool            bActive = false;

    private float			fLastDepopTime = 0;

    public bool				bOnGround		= true;
	

	//METHODS
	
	protected virtual void Start()
	{
        goCurGameObject = gameObject;
        trsfCurrentTransform = goCurGameObject.transform;
        scrptSound = gameObject.GetComponent<TWEAK_Sound>();
        gstParticle = scrptVariableStore.scrptParticle;
		
		if ( scrptSound != null )
		{
			scrptSound.CreateSoundInMap( goCurGameObject, sSoundFound, false, 0.7f );
		}

        fOrigin = trsfCurrentTransform.position.y;

        StateMethod = GoDown;
		
		if( eParticleIdle != GST_Particle.eParticles.NONE )
		{
			goParticleIdle = gstParticle.CreateParticle( eParticleIdle, trsfCurrentTransform.position );
			
			if ( !bOnGround )
			{
				// When the item is not on the ground, the child named AcidFlash is removed from
				// the idle particle.
				Destroy( GST_StaticFunctions.getChildByName( goParticleIdle, "AcidFlash" ) );
			}
		}
	}
	
	
	protected virtual void Update ()
	{
		if ( bFlying )
		{
	        if (StateMethod != null)
	            StateMethod();

	        // Spins 0.3 degrees about the vertical axis per frame, so the spin speed follows the
	        // frame rate, unlike the time-scaled bob.
	        trsfCurrentTransform.Rotate( new Vector3( 0, 0.3f, 0 ) );
		}
		else if ( bRepop && !collider.enabled )
		{
			StateMethod();
		}
	}

    
    /// <summary>
    /// Lowers the item until it hits the bottom limit, then hands over to GoUp.
    /// </summary>
    protected void GoDown()
    {
        float   fCurPosition = trsfCurrentTransform.position.y - fOscillationStep * Time.deltaTime;

        // Clamping to the bottom limit keeps a long frame from overshooting before the direction
        // flips.
        if ( fCurPosition < fOrigin - fOscillationAmplitude )
        {
            fCurPosition = fOrigin - fOscillationAmplitude; 
            StateMethod = GoUp;
        }

        trsfCurrentTransform.position = new Vector3( trsfCurrentTransform.position.x, fCurPosition, trsfCurrentTransform.position.z );
    }


    protected void GoUp()
    {
        float   fCurPosition = trsfCurrentTransform.position.y + fOscillationStep * Time.deltaTime;

        if ( fCurPosition > fOrigin + fOscillationAmplitude )
        {
            fCurPosition = fOrigin + fOscillationAmplitude;
            StateMethod = GoDown;
        }

        trsfCurrentTransform.position = new Vector3( trsfCurrentTransform.position.x, fCurPosition, trsfCurrentTransform.position.z );
    }


    protected void OnTriggerEnter(Collider _other )
    {
        if ( _other == null )
        {
            Debug.LogWarning("AI_Item::OnTriggerEnter NULL parameter");
        }

		if ( _other.tag == "Player" )
		{
			Pick( _other );
		}
    }


	public virtual void Pick( Collider _other )
	{
	    if( eParticleTake != GST_Particle.eParticles.NONE )
	    {
	        gstParticle.CreateParticle( eParticleTake, trsfCurrentTransform.position );
	    }

        if ( scrptSound != null )
        {
            scrptSound.PlaySound( sSoundFound );
        }
		
		Renderer[] allRenderers = goCurGameObject.GetComponentsInChildren<Renderer>();
		foreach( Renderer renderer in allRenderers)
		{
			renderer.enabled = false;
		}
		
        collider.enabled = false;
        goCurGameObject.collider.enabled = false;
		
		if ( !bRepop )
		{
			if ( goParticleIdle != null )
			{
				Destroy( goParticleIdle );
			}
			
			StartCoroutine( "DelayDestroy" );
		}
		else
		{
			if ( goParticleIdle != null )
			{
				goParticleIdle.SetActiveRecursively( false );
			}
			
			// Example: with the default 30 seconds, an item picked at time 100 reappears on the
			// first frame after time 130.
			fLastDepopTime = Time.time;
			
			// Waiting replaces the bob state, so the hidden item stays put until it repops; an item
			// that does not fly runs only this wait.
			StateMethod = WaitForRepop;
		}
	}


	protected void DoRepop()
	{
		Renderer[] allRenderers = goCurGameObject.GetComponentsInChildren<Renderer>();
		foreach( Renderer renderer in allRenderers)
		{
			renderer.enabled = true;
		}
		
		collider.enabled = true;
		goCurGameObject.collider.enabled = true;
		
		if ( goParticleIdle != null )
		{
			goParticleIdle.SetActiveRecursively( bActive );
		}
	}
	

	protected IEnumerator DelayDestroy()
	{
		yield return new WaitForSeconds(2.0f);
			
		if ( scrptSound != null )
		{
			scrptSound.DestroyScript();
		}

		CallBeforeDestroy();
	}


    protected void OnEnable()
    {
        // The collider check keeps the particle of a picked, hidden item off when the component is
        // re-enabled; goParticleIdle is still null on an enable that comes before Start.
        if ( goParticleIdle && collider.enabled )
        {
            goParticleIdle.SetActiveRecursively(true);
        }
        bActive = true;
    }

    protected void OnDisable()
    {
        if ( goParticleIdle && collider.enabled )
        {
            goParticleIdle.SetActiveRecursively(false);
        }
        bActive = false;
    }
	
	
	private void WaitForRepop()
	{
		if ( (Time.time - fLastDepopTime) > fRepopSecondsInterval )
		{
			DoRepop();

			// Bobbing resumes from the height the item had when it was hidden.
			StateMethod = GoDown;
		}
	}
}
