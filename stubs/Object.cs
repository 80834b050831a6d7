// Stand-in for the Unity 3 engine: scene objects, components and the messages the engine sends
// them. A plain replacement written from what the game's scripts call; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object compares equal to null and converts to false, as in Unity.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool	bDestroyed;

		[NonSerialized] private string	sName = "";


		public virtual string name
		{
			get { return sName; }
			set { sName = value; }
		}


		public static bool operator ==( Object _a, Object _b )
		{
			bool bANull = (object)_a == null || _a.bDestroyed;
			bool bBNull = (object)_b == null || _b.bDestroyed;

			if ( bANull || bBNull )
			{
				return bANull && bBNull;
			}

			return ReferenceEquals( _a, _b );
		}

		public static bool operator !=( Object _a, Object _b )
		{
			return !( _a == _b );
		}

		public static implicit operator bool( Object _o )
		{
			return _o != null;
		}

		public override bool Equals( object _o )
		{
			// Equals here compares references only, so a destroyed object is not Equal to null;
			// Unity's Equals uses the same destroyed-counts-as-null test as ==.
			return ReferenceEquals( this, _o );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}


		/// <summary>
		/// As in Unity, the object goes at the end of the frame.
		/// </summary>
		public static void Destroy( Object _o )
		{
			if ( _o != null && !Scene.lDoomed.Contains( _o ) )
			{
				Scene.lDoomed.Add( _o );
			}
		}

		internal virtual void DestroyNow()
		{
			bDestroyed = true;
		}


		public static Object Instantiate( Object _original )
		{
			// This casts to GameObject, so passing a component throws InvalidCastException here;
			// Unity clones the component's whole GameObject and returns the matching component.
			GameObject goOriginal = (GameObject)_original;
			return Scene.Copy( goOriginal, goOriginal.transform.position, goOriginal.transform.rotation );
		}

		public static Object Instantiate( Object _original, Vector3 _vPosition, Quaternion _qRotation )
		{
			return Scene.Copy( (GameObject)_original, _vPosition, _qRotation );
		}


		public static Object FindObjectOfType( Type _type )
		{
			Object[] tFound = FindObjectsOfType( _type );
			return tFound.Length > 0 ? tFound[0] : null;
		}

		public static Object[] FindObjectsOfType( Type _type )
		{
			List<Object> lFound = new List<Object>();
			// Only components are searched, so asking for typeof(GameObject) finds nothing here,
			// while Unity returns the scene's GameObjects.
			foreach ( GameObject go in Scene.lObjects.ToArray() )
			{
				if ( go.active )
				{
					foreach ( Component c in go.lComponents )
					{
						if ( _type.IsInstanceOfType( c ) )
						{
							lFound.Add( c );
						}
					}
				}
			}
			return lFound.ToArray();
		}
	}


	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true, Inherited = true )]
	public class RequireComponent : Attribute
	{
		public Type	m_Type0;

		public RequireComponent( Type _type )
		{
			m_Type0 = _type;
		}
	}


	/// <summary>
	/// Only a GameObject's own flag counts as active, as in Unity 3.
	/// </summary>
	public sealed class GameObject : Object
	{
		public string							tag = "Untagged";

		public int								layer;

		[NonSerialized] internal List<Component>	lComponents = new List<Component>();

		[NonSerialized] internal bool			bActive = true;

		[NonSerialized] internal bool			bPrefab;

		[NonSerialized] private Transform		trsfTransform;


		public GameObject() : this( "New Game Object" )
		{
		}

		public GameObject( string _name )
		{
			name = _name;
			trsfTransform = new Transform();
			trsfTransform.goOwner = this;
			lComponents.Add( trsfTransform );
			Scene.lObjects.Add( this );
		}


		public Transform transform
		{
			get { return trsfTransform; }
		}

		public bool active
		{
			get { return bActive; }
			set
			{
				if ( bActive == value )
				{
					return;
				}

				bActive = value;

				foreach ( Component c in lComponents.ToArray() )
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ( mb == null || bPrefab )
					{
						continue;
					}

					if ( value && !mb.bAwoken )
					{
						Scene.Wake( mb );
					}
					else if ( mb.enabled && mb.bAwoken )
					{
						Scene.Message( mb, value ? "OnEnable" : "OnDisable", null );
					}
				}
			}
		}


		public void SetActiveRecursively( bool _b )
		{
			active = _b;
			foreach ( Transform trsfChild in transform )
			{
				trsfChild.gameObject.SetActiveRecursively( _b );
			}
		}


		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type _type )
		{
			foreach ( RequireComponent rc in _type.GetCustomAttributes( typeof( RequireComponent ), true ) )
			{
				if ( GetComponent( rc.m_Type0 ) == null )
				{
					AddComponent( rc.m_Type0 == typeof( Renderer ) ? typeof( MeshRenderer ) : rc.m_Type0 );
				}
			}

			Component c = (Component)Activator.CreateInstance( _type, true );
			c.goOwner = this;
			lComponents.Add( c );
			Scene.SetSerialisedDefaults( c );

			MonoBehaviour mb = c as MonoBehaviour;
			if ( mb != null && bActive && !bPrefab )
			{
				Scene.Wake( mb );
			}

			return c;
		}


		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent( typeof( T ) );
		}

		public Component GetComponent( Type _type )
		{
			foreach ( Component c in lComponents )
			{
				if ( _type.IsInstanceOfType( c ) && !c.bDestroyed )
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> lFound = new List<T>();
			Scene.Collect( this, lFound );
			return lFound.ToArray();
		}


		public void SendMessage( string _methodName )
		{
			SendMessage( _methodName, null );
		}

		public void SendMessage( string _methodName, object _value )
		{
			if ( !bActive )
			{
				return;
			}

			foreach ( Component c in lComponents.ToArray() )
			{
				if ( c is MonoBehaviour && !c.bDestroyed )
				{
					Scene.Message( (MonoBehaviour)c, _methodName, _value );
				}
			}
		}


		public static GameObject Find( string _name )
		{
			// Only the whole name matches; Unity also accepts a path of parent and child names
			// joined by a slash.
			return Scene.lObjects.Find( go => go.bActive && go.name == _name );
		}

		public static GameObject FindWithTag( string _tag )
		{
			// Any tag string is accepted and an unmatched one yields null; Unity throws when the
			// tag is not defined in its tag list.
			return Scene.lObjects.Find( go => go.bActive && go.tag == _tag );
		}


		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }


		internal override void DestroyNow()
		{
			foreach ( Transform trsfChild in transform )
			{
				trsfChild.gameObject.DestroyNow();
			}

			foreach ( Component c in lComponents.ToArray() )
			{
				c.DestroyNow();
			}

			transform.parent = null;
			transform.bDestroyed = true;
			Scene.lObjects.Remove( this );
			bDestroyed = true;
		}
	}


	public class Component : Object
	{
		[NonSerialized] internal GameObject	goOwner;


		public GameObject gameObject { get { return goOwner; } }

		public Transform transform { get { return goOwner.transform; } }

		public string tag
		{
			get { return goOwner.tag; }
			set { goOwner.tag = value; }
		}

		public override string name
		{
			get { return goOwner.name; }
			set { goOwner.name = value; }
		}


		public T GetComponent<T>() where T : Component
		{
			return goOwner.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return goOwner.GetComponentsInChildren<T>();
		}


		public Renderer renderer { get { return goOwner.renderer; } }

		public Collider collider { get { return goOwner.collider; } }

		public Animation animation { get { return goOwner.animation; } }

		public ParticleEmitter particleEmitter { get { return goOwner.particleEmitter; } }


		internal override void DestroyNow()
		{
			if ( this is Transform )
			{
				return;
			}

			MonoBehaviour mb = this as MonoBehaviour;
			// Only OnDisable is sent on destruction; Unity also sends OnDestroy to a MonoBehaviour
			// that was awoken.
			if ( mb != null && mb.bAwoken && mb.enabled && goOwner.bActive && !bDestroyed )
			{
				Scene.Message( mb, "OnDisable", null );
			}

			goOwner.lComponents.Remove( this );
			bDestroyed = true;
		}
	}


	public class Behaviour : Component
	{
		private bool	bEnabled = true;


		public bool enabled
		{
			get { return bEnabled; }
			set
			{
				if ( bEnabled == value )
				{
					return;
				}

				bEnabled = value;

				MonoBehaviour mb = this as MonoBehaviour;
				if ( mb != null && mb.bAwoken && goOwner.bActive && !bDestroyed )
				{
					Scene.Message( mb, value ? "OnEnable" : "OnDisable", null );
				}
			}
		}
	}


	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool	bAwoken;

		[NonSerialized] internal bool	bStarted;


		public void StartCoroutine( IEnumerator _routine )
		{
			Scene.StartCoroutine( this, _routine );
		}

		public void StartCoroutine( string _methodName )
		{
			Scene.StartCoroutine( this, (IEnumerator)Scene.FindMethod( GetType(), _methodName ).Invoke( this, null ) );
		}

		public static void print( object _message )
		{
			Debug.Log( _message );
		}
	}


	public sealed class WaitForSeconds
	{
		internal float	fSeconds;

		public WaitForSeconds( float _seconds )
		{
			fSeconds = _seconds;
		}
	}


	public enum Space
	{
		World,
		Self
	}


	/// <summary>
	/// Position and rotation without scale; setting the parent keeps the world pose.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		private Vector3							vLocalPosition;

		private Quaternion						qLocalRotation = Quaternion.identity;

		[NonSerialized] internal Transform		trsfParent;

		[NonSerialized] internal List<Transform>	lChildren = new List<Transform>();


		public Vector3 localPosition
		{
			get { return vLocalPosition; }
			set { vLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return qLocalRotation; }
			set { qLocalRotation = value; }
		}

		public Vector3 position
		{
			get { return trsfParent == null ? vLocalPosition : trsfParent.position + trsfParent.rotation * vLocalPosition; }
			set { vLocalPosition = trsfParent == null ? value : Quaternion.Inverse( trsfParent.rotation ) * ( value - trsfParent.position ); }
		}

		public Quaternion rotation
		{
			get { return trsfParent == null ? qLocalRotation : trsfParent.rotation * qLocalRotation; }
			set { qLocalRotation = trsfParent == null ? value : Quaternion.Inverse( trsfParent.rotation ) * value; }
		}

		public Transform parent
		{
			get { return trsfParent; }
			set
			{
				Vector3 vPosition = position;
				Quaternion qRotation = rotation;

				if ( (object)trsfParent != null )
				{
					trsfParent.lChildren.Remove( this );
				}

				trsfParent = value;

				if ( (object)value != null )
				{
					value.lChildren.Add( this );
				}

				position = vPosition;
				rotation = qRotation;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 right { get { return rotation * Vector3.right; } }


		public void Rotate( Vector3 _eulerAngles )
		{
			qLocalRotation = qLocalRotation * Quaternion.Euler( _eulerAngles );
		}

		public void Rotate( float _x, float _y, float _z, Space _relativeTo )
		{
			Quaternion qTurn = Quaternion.Euler( _x, _y, _z );
			rotation = _relativeTo == Space.Self ? rotation * qTurn : qTurn * rotation;
		}

		public void Translate( Vector3 _translation )
		{
			position += rotation * _translation;
		}

		public void LookAt( Vector3 _worldPosition )
		{
			rotation = Quaternion.LookRotation( _worldPosition - position, Vector3.up );
		}

		public bool IsChildOf( Transform _parent )
		{
			for ( Transform trsf = this; trsf != null; trsf = trsf.trsfParent )
			{
				if ( trsf == _parent )
				{
					return true;
				}
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			return lChildren.ToArray().GetEnumerator();
		}
	}
}
