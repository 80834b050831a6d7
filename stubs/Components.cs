// Stand-in for the Unity 3 engine: the built-in components the game's scripts use. Nothing is drawn
// or heard; sounds and animations print one line each so that a run shows what the game did.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color	color = Color.white;

		[NonSerialized] private Dictionary<string, Vector2>	dicOffsets = new Dictionary<string, Vector2>();


		public Material()
		{
		}

		public Material( Material _source )
		{
			color = _source.color;
			dicOffsets = new Dictionary<string, Vector2>( _source.dicOffsets );
		}

		public void SetTextureOffset( string _propertyName, Vector2 _offset )
		{
			dicOffsets[_propertyName] = _offset;
		}

		public Vector2 GetTextureOffset( string _propertyName )
		{
			Vector2 vOffset;
			return dicOffsets.TryGetValue( _propertyName, out vOffset ) ? vOffset : Vector2.zero;
		}
	}


	public class Renderer : Component
	{
		public bool			enabled = true;

		private Material	mtMaterial;


		public Material material
		{
			get
			{
				if ( mtMaterial == null )
				{
					mtMaterial = new Material();
				}
				return mtMaterial;
			}
			set { mtMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public bool		emit = true;

		public float	minEmission;

		public float	maxEmission;
	}


	public class Collider : Component
	{
		public bool	enabled = true;

		public bool	isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float	radius = 0.5f;

		public Vector3	center;
	}

	public class BoxCollider : Collider
	{
		public Vector3	size = Vector3.one;

		public Vector3	center;
	}

	public class Rigidbody : Component
	{
		public bool	isKinematic;

		public bool	useGravity = true;
	}

	public class Collision
	{
	}


	public class Camera : Behaviour
	{
		public float	fieldOfView = 60;


		/// <summary>
		/// The enabled camera of an active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach ( Camera cam in FindObjectsOfType( typeof( Camera ) ) )
				{
					if ( cam.enabled && cam.tag == "MainCamera" )
					{
						return cam;
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay( Vector3 _position )
		{
			float fHalfHeight = Mathf.Sin( fieldOfView * Mathf.PI / 360 ) / Mathf.Cos( fieldOfView * Mathf.PI / 360 );
			float fAspect = (float)Screen.width / Screen.height;
			Vector3 vDirection = new Vector3( ( 2 * _position.x / Screen.width - 1 ) * fHalfHeight * fAspect,
				( 2 * _position.y / Screen.height - 1 ) * fHalfHeight, 1 );
			return new Ray( transform.position, transform.rotation * vDirection );
		}
	}


	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip	clip;

		public bool			loop;

		public float		volume = 1;

		public int			priority = 128;

		public float		time;

		[NonSerialized] private bool	bPlaying;


		public bool isPlaying
		{
			get { return bPlaying; }
		}

		public void Play()
		{
			bPlaying = true;
			Debug.Log( name + ": play " + ClipName + ( loop ? " (loop)" : "" ) );
		}

		public void Stop()
		{
			bPlaying = false;
			Debug.Log( name + ": stop " + ClipName );
		}

		public void PlayOneShot( AudioClip _clip, float _volumeScale )
		{
			Debug.Log( name + ": one shot " + ( _clip == null ? "none" : _clip.name ) + " at " + ( volume * _volumeScale ).ToString( "0.##" ) );
		}

		private string ClipName
		{
			get { return clip == null ? "none" : clip.name; }
		}
	}


	/// <summary>
	/// A state is made on first use, one second long.
	/// </summary>
	public class AnimationState
	{
		public string	name;

		public float	speed = 1;

		public float	time;

		public float	length = 1;

		internal bool	bPlaying;


		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	/// <summary>
	/// A playing state advances by its speed each frame and stops at its length with its time back
	/// at 0; then the queued one starts.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		[NonSerialized] private List<AnimationState>	lStates = new List<AnimationState>();

		[NonSerialized] private Queue<string>			qQueued = new Queue<string>();


		public AnimationState this[string _name]
		{
			get
			{
				AnimationState state = lStates.Find( s => s.name == _name );
				if ( state == null )
				{
					state = new AnimationState();
					state.name = _name;
					lStates.Add( state );
				}
				return state;
			}
		}

		public bool isPlaying
		{
			get { return lStates.Exists( s => s.bPlaying ); }
		}


		public bool Play()
		{
			return Play( lStates.Count > 0 ? lStates[0].name : "default" );
		}

		/// <summary>
		/// A name with no clip still plays here, on a state made on the spot, and true always comes
		/// back; Unity returns false when the animation cannot be played.
		/// </summary>
		public bool Play( string _animation )
		{
			Debug.Log( name + ": animation " + _animation );
			Start( _animation );
			return true;
		}

		/// <summary>
		/// The fade length is ignored and the new state starts at once, where Unity blends the two
		/// over that many seconds.
		/// </summary>
		public void CrossFade( string _animation, float _fadeLength )
		{
			Debug.Log( name + ": cross-fade to " + _animation );
			Start( _animation );
		}

		public void PlayQueued( string _animation )
		{
			qQueued.Enqueue( _animation );
		}

		public void Stop()
		{
			foreach ( AnimationState state in lStates )
			{
				state.bPlaying = false;
				state.time = 0;
			}
			qQueued.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return lStates.ToArray().GetEnumerator();
		}


		private void Start( string _animation )
		{
			foreach ( AnimationState state in lStates )
			{
				state.bPlaying = false;
			}
			AnimationState stateNew = this[_animation];
			stateNew.time = 0;
			stateNew.bPlaying = true;
		}

		internal void Advance( float _fDelta )
		{
			bool bEnded = false;
			foreach ( AnimationState state in lStates.ToArray() )
			{
				if ( state.bPlaying )
				{
					state.time += _fDelta * state.speed;
					if ( state.time >= state.length )
					{
						state.bPlaying = false;
						state.time = 0;
						bEnded = true;
					}
				}
			}

			if ( bEnded && !isPlaying && qQueued.Count > 0 )
			{
				Play( qQueued.Dequeue() );
			}
		}
	}
}
