using UnityEngine;

/// <summary>
/// Makes the particle effects named by eParticles from their prefabs.
/// </summary>
public class GST_Particle : MonoBehaviour
{
	//PUBLIC

	public enum eParticles
	{
		NONE,
		SteamShort,
		BossSpark
	}

	public GameObject[]			goParticles;						// one prefab per value of eParticles, NONE included


	//METHODS

	public GameObject CreateParticle( eParticles _eParticle, Vector3 _vPosition )
	{
		return CreateParticle( _eParticle, _vPosition, Quaternion.identity );
	}


	public GameObject CreateParticle( eParticles _eParticle, Vector3 _vPosition, Quaternion _qRotation )
	{
		return CreateParticle( _eParticle, _vPosition, _qRotation, null );
	}


	/// <summary>
	/// Returns the new effect, or null for NONE; a parent carries the effect along with it.
	/// </summary>
	public GameObject CreateParticle( eParticles _eParticle, Vector3 _vPosition, Quaternion _qRotation, Transform _trsfParent )
	{
		if ( _eParticle == eParticles.NONE )
		{
			return null;
		}

		GameObject goParticle = (GameObject)Instantiate( goParticles[(int)_eParticle], _vPosition, _qRotation );

		if ( _trsfParent != null )
		{
			goParticle.transform.parent = _trsfParent;
		}

		return goParticle;
	}
}
