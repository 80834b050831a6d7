/*
 * Turns the camera into a one-shot alarm. It sweeps about its local Y axis and, once a
 * Player-tagged object in its sphere trigger lies within iSweepRange of the rest direction, turns
 * toward it. If it stays on the target for fSpotTime seconds and ends within fAngleDetection
 * degrees, it raises triggerActivated and removes itself. Update runs whatever StateMethod holds,
 * and the trigger callbacks only set the target and reset the state to EnterMayDetect.
 */
using UnityEngine;

public class AI_SecurityCamera : MonoBehaviour
{
	private	delegate void			FState();
	private FState					StateMethod;
	public delegate void			DelegateTriggerActivated();
	public DelegateTriggerActivated	triggerActivated;
	
	public float			fAngleDetection;
	
	private Transform		trsfObject;
	private Transform		trsfTarget;
	private SphereCollider	colSphere;
	
	public bool				bTriggerFront;
	public float			fTriggerRadius;
	public float			fSweepSpeed;
	private float			fCurSweepSpeed;
	public int				iSweepRange;
	public float			fLookAtSpeed;
	
	public float			fSpotTime;
	private float			fSpottedTime;
	
	/// <summary>
	/// Rest direction, the negated forward at Start; sweep limits and target checks are angles from
	/// this vector.
	/// </summary>
	private Vector3			vOriginDirVector;
	
	private bool			bTriggered;
	
	
	
	
	
	void	Start()
	{
		StateMethod = EnterMayDetect;
		fCurSweepSpeed = fSweepSpeed;
		
		bTriggered = false;
		trsfObject = transform;
		vOriginDirVector = -trsfObject.forward;
		
		colSphere = gameObject.AddComponent<SphereCollider>();
		colSphere.isTrigger = true;
		colSphere.radius = fTriggerRadius;
		// A kinematic Rigidbody without gravity lets the trigger report contacts while only this
		// script moves the camera.
		gameObject.AddComponent<Rigidbody>().useGravity = false;
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		
		// Centred fTriggerRadius ahead on local Z, the sphere touches the camera and reaches twice
		// the radius in front.
		if(bTriggerFront)
			colSphere.center = new Vector3(0, 0, fTriggerRadius);
	}
	
	
	void	Update()
	{
		StateMethod();
	}
	
	
	void	OnTriggerEnter(Collider _col)
	{
		if(_col == null)
			Debug.LogWarning("AI_SecurityCamera::OnTriggerEnter NULL parameter");
		// Only the first Player is kept; without an AI_GameElement trsfTarget stays null and the
		// camera keeps sweeping.
		if(trsfTarget == null && _col.tag == "Player")
		{
			AI_GameElement	scrptTarget = _col.gameObject.GetComponent<AI_GameElement>();
			if(scrptTarget != null)
			{
				trsfTarget = scrptTarget.trsfCenter;
			}
			StateMethod = new FState(EnterMayDetect);
		}
	}
	void	OnTriggerExit(Collider _col)
	{
		if(_col.tag == "Player")
		{
			trsfTarget = null;
			StateMethod = new FState(EnterMayDetect);
		}
	}
	
	
	void	LookAtTarget()
	{
		// Vector2.Angle uses only x and y, so the sweep limit is measured in the XY plane; the
		// target's direction is tested, as in MayDetect.
		if(Vector2.Angle(trsfObject.position - trsfTarget.position, vOriginDirVector) < iSweepRange)
		{
			Quaternion rotTmp = Quaternion.LookRotation(trsfTarget.position - trsfObject.position, Vector3.forward);
			trsfObject.rotation	= Quaternion.Slerp(trsfObject.rotation, rotTmp, Time.deltaTime * fLookAtSpeed);
		}
		else
		{
			StateMethod = new FState(EnterMayDetect);
		}
	}
	
	void	EnterIdle()
	{
		StateMethod = new FState(Idle);
	}
	void	Idle()
	{
	}
	
	void	EnterMayDetect()
	{
		StateMethod = new FState(MayDetect);
		fSpottedTime = fSpotTime;
	}
	void	MayDetect()
	{
		if(bTriggered == false && trsfTarget != null)
		{
			// The target counts as in view when the direction from the target to the camera is
			// within iSweepRange degrees of the rest direction.
			if(Vector2.Angle(vOriginDirVector, trsfObject.position - trsfTarget.position) < iSweepRange)
				StateMethod = new FState(EnterFollow);
			else
			{
				// Past the limit the speed is recomputed every frame with a sign from
				// GetSignAngle, so the camera turns back; e.g. fSweepSpeed 30 with -forward.y
				// above the rest y gives -30.
				if(Vector2.Angle(vOriginDirVector, -trsfObject.forward) >= iSweepRange)
					fCurSweepSpeed = GetNewSweepSpeed();
				
				trsfObject.Rotate(0, fCurSweepSpeed * Time.deltaTime, 0, Space.Self);
			}
		}
		else
		{
			if(Vector2.Angle(vOriginDirVector, -trsfObject.forward) >= iSweepRange)
				fCurSweepSpeed = GetNewSweepSpeed();
			
			trsfObject.Rotate(0, fCurSweepSpeed * Time.deltaTime, 0, Space.Self);
		}
	}
	
	float	GetNewSweepSpeed()
	{
		return fSweepSpeed * GetSignAngle(-trsfObject.forward, vOriginDirVector);
	}
	
	int		GetSignAngle(Vector3 _v1, Vector3 _v2)
	{
		// Only y is compared: -1 when the first vector is higher, otherwise 1, including when
		// equal.
		if(_v1.y > _v2.y)
			return -1;
		else
			return 1;
	}
	
	
	void	EnterFollow()
	{
		StateMethod = new FState(Follow);
		fSpottedTime = fSpotTime;
	}
	void	Follow()
	{
		LookAtTarget();
		fSpottedTime -= Time.deltaTime;
		if(fSpottedTime < 0 &&
			Vector2.Angle(-trsfObject.forward, trsfObject.position - trsfTarget.position) < fAngleDetection)
		{
			// Removing the collider stops further trigger events, and Destroy(this) ends Update,
			// so the camera stays where it stopped.
			Destroy(gameObject.GetComponent<SphereCollider>());
			
			bTriggered = true;
			
			if(triggerActivated != null)
				triggerActivated();
			
			Destroy(this);
		}
	}
}
