// Stand-in for the Unity 3 engine's player loop. Host is not Unity API: it is the host's part, for the
// example and the tests, standing where the engine and its scene files would. Scene is the inside
// of the stand-in: the objects, the messages found by reflection, the coroutines and the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Host controls (not Unity API): run frames, set input, make prefabs, clear the scene.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// One frame: Start where due, Update, coroutines, animations, LateUpdate, then what was
		/// destroyed goes.
		/// </summary>
		public static void Frame( float _fDeltaTime )
		{
			Time.Advance( _fDeltaTime );
			Input.NextFrame();
			Scene.iFrame++;

			List<MonoBehaviour> lBehaviours = Scene.Behaviours();
			foreach ( MonoBehaviour mb in lBehaviours )
			{
				if ( !mb.bStarted && Scene.IsRunning( mb ) )
				{
					mb.bStarted = true;
					Scene.Message( mb, "Start", null );
				}
			}

			// No FixedUpdate or physics step runs here, so trigger and collision messages come
			// only from SendMessage calls the host makes; Unity sends them after its physics
			// steps.
			Scene.Send( lBehaviours, "Update" );
			Scene.RunCoroutines();

			foreach ( GameObject go in Scene.lObjects.ToArray() )
			{
				Animation anim = go.active ? go.animation : null;
				if ( anim != null && anim.enabled )
				{
					anim.Advance( Time.deltaTime );
				}
			}

			Scene.Send( lBehaviours, "LateUpdate" );

			foreach ( Object o in Scene.lDoomed.ToArray() )
			{
				if ( !o.bDestroyed )
				{
					o.DestroyNow();
				}
			}
			Scene.lDoomed.Clear();
		}

		public static void SetAxis( string _sName, float _fValue )
		{
			Input.SetAxis( _sName, _fValue );
		}

		public static void SetButton( string _sName, bool _bHeld )
		{
			Input.SetButton( _sName, _bHeld );
		}

		/// <summary>
		/// Takes the object out of the scene: no messages, not found, but Instantiate copies it.
		/// </summary>
		public static GameObject MakePrefab( GameObject _go )
		{
			foreach ( Transform trsfChild in _go.transform )
			{
				MakePrefab( trsfChild.gameObject );
			}
			_go.bPrefab = true;
			Scene.lObjects.Remove( _go );
			return _go;
		}

		public static void Clear()
		{
			foreach ( GameObject go in Scene.lObjects.ToArray() )
			{
				go.bDestroyed = true;
				foreach ( Component c in go.lComponents )
				{
					c.bDestroyed = true;
				}
			}
			Scene.lObjects.Clear();
			Scene.lRoutines.Clear();
			Scene.lDoomed.Clear();
			Time.Clear();
			Input.Clear();
			Application.Clear();
		}
	}


	internal static class Scene
	{
		internal class Routine
		{
			public MonoBehaviour	mbOwner;

			public IEnumerator		ieRoutine;

			public double			dResumeTime;

			public int				iResumeFrame;
		}


		internal static List<GameObject>	lObjects = new List<GameObject>();

		internal static List<Routine>		lRoutines = new List<Routine>();

		internal static List<Object>		lDoomed = new List<Object>();

		internal static int					iFrame;

		private static Dictionary<string, MethodInfo>	dicMethods = new Dictionary<string, MethodInfo>();


		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> lBehaviours = new List<MonoBehaviour>();
			foreach ( GameObject go in lObjects )
			{
				foreach ( Component c in go.lComponents )
				{
					if ( c is MonoBehaviour )
					{
						lBehaviours.Add( (MonoBehaviour)c );
					}
				}
			}
			return lBehaviours;
		}

		internal static bool IsRunning( MonoBehaviour _mb )
		{
			return !_mb.bDestroyed && _mb.enabled && _mb.gameObject.bActive && !_mb.gameObject.bPrefab;
		}

		internal static void Send( List<MonoBehaviour> _lBehaviours, string _sMethod )
		{
			foreach ( MonoBehaviour mb in _lBehaviours )
			{
				if ( mb.bStarted && IsRunning( mb ) )
				{
					Message( mb, _sMethod, null );
				}
			}
		}


		/// <summary>
		/// The method of that name on the class or its bases, private ones included, the most derived
		/// first.
		/// </summary>
		internal static MethodInfo FindMethod( Type _type, string _sName )
		{
			string sKey = _type.FullName + "." + _sName;
			MethodInfo mi;
			if ( dicMethods.TryGetValue( sKey, out mi ) )
			{
				return mi;
			}

			for ( Type t = _type; mi == null && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				foreach ( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if ( m.Name == _sName && m.GetParameters().Length <= 1 )
					{
						mi = m;
						break;
					}
				}
			}

			dicMethods[sKey] = mi;
			return mi;
		}

		internal static void Message( MonoBehaviour _mb, string _sMethod, object _value )
		{
			MethodInfo mi = FindMethod( _mb.GetType(), _sMethod );
			if ( mi == null )
			{
				return;
			}

			try
			{
				mi.Invoke( _mb, mi.GetParameters().Length == 0 ? null : new object[] { _value } );
			}
			catch ( TargetInvocationException e )
			{
				// An exception from a script leaves Frame and ends the frame there; Unity logs it
				// and carries on with the other scripts.
				ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
			}
		}

		internal static void Wake( MonoBehaviour _mb )
		{
			_mb.bAwoken = true;
			Message( _mb, "Awake", null );
			if ( _mb.enabled && !_mb.bDestroyed )
			{
				Message( _mb, "OnEnable", null );
			}
		}

		internal static void Collect<T>( GameObject _go, List<T> _lFound ) where T : Component
		{
			if ( _go.bActive )
			{
				foreach ( Component c in _go.lComponents )
				{
					if ( c is T )
					{
						_lFound.Add( (T)c );
					}
				}
			}

			foreach ( Transform trsfChild in _go.transform )
			{
				Collect( trsfChild.gameObject, _lFound );
			}
		}


		internal static void StartCoroutine( MonoBehaviour _mb, IEnumerator _ieRoutine )
		{
			Routine r = new Routine();
			r.mbOwner = _mb;
			r.ieRoutine = _ieRoutine;
			if ( Step( r ) )
			{
				lRoutines.Add( r );
			}
		}

		private static bool Step( Routine _r )
		{
			if ( !_r.ieRoutine.MoveNext() )
			{
				return false;
			}

			WaitForSeconds wait = _r.ieRoutine.Current as WaitForSeconds;
			// Any other yielded value, a nested coroutine too, waits one frame; Unity waits for a
			// nested coroutine to end.
			_r.dResumeTime = wait == null ? 0 : Time.dTime + wait.fSeconds;
			_r.iResumeFrame = iFrame + 1;
			return true;
		}

		internal static void RunCoroutines()
		{
			foreach ( Routine r in lRoutines.ToArray() )
			{
				if ( r.mbOwner.bDestroyed )
				{
					lRoutines.Remove( r );
				}
				else if ( IsRunning( r.mbOwner ) && iFrame >= r.iResumeFrame && Time.dTime >= r.dResumeTime - 1e-5 )
				{
					if ( !Step( r ) )
					{
						lRoutines.Remove( r );
					}
				}
			}
		}


		/// <summary>
		/// Unity's serialisation gives empty strings, arrays and lists where a public field is null.
		/// </summary>
		internal static void SetSerialisedDefaults( Component _c )
		{
			foreach ( FieldInfo f in _c.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public ) )
			{
				if ( f.GetValue( _c ) != null )
				{
					continue;
				}

				if ( f.FieldType == typeof( string ) )
				{
					f.SetValue( _c, "" );
				}
				else if ( f.FieldType.IsArray )
				{
					f.SetValue( _c, Array.CreateInstance( f.FieldType.GetElementType(), 0 ) );
				}
				else if ( f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof( List<> ) )
				{
					f.SetValue( _c, Activator.CreateInstance( f.FieldType ) );
				}
			}
		}


		/// <summary>
		/// Copies the object with its children and components into the scene, active. Serialised
		/// fields are copied (public ones of the game's scripts, the stand-in's own state), and
		/// references inside the original's hierarchy point at the copy's parts.
		/// </summary>
		internal static GameObject Copy( GameObject _goOriginal, Vector3 _vPosition, Quaternion _qRotation )
		{
			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>();
			List<GameObject> lCopies = new List<GameObject>();
			GameObject goCopy = CopyObject( _goOriginal, dicMap, lCopies );
			goCopy.name = _goOriginal.name + "(Clone)";
			goCopy.bActive = true;

			foreach ( KeyValuePair<Object, Object> pair in dicMap )
			{
				if ( pair.Key is Component )
				{
					CopyFields( pair.Key, pair.Value, dicMap );
				}
			}

			goCopy.transform.position = _vPosition;
			goCopy.transform.rotation = _qRotation;

			foreach ( GameObject go in lCopies )
			{
				foreach ( Component c in go.lComponents.ToArray() )
				{
					if ( c is MonoBehaviour && go.bActive )
					{
						Wake( (MonoBehaviour)c );
					}
				}
			}

			return goCopy;
		}

		private static GameObject CopyObject( GameObject _goOriginal, Dictionary<Object, Object> _dicMap, List<GameObject> _lCopies )
		{
			GameObject goCopy = new GameObject( _goOriginal.name );
			goCopy.tag = _goOriginal.tag;
			goCopy.layer = _goOriginal.layer;
			goCopy.bActive = _goOriginal.bActive;
			_dicMap[_goOriginal] = goCopy;
			_lCopies.Add( goCopy );

			foreach ( Component c in _goOriginal.lComponents )
			{
				if ( c is Transform )
				{
					_dicMap[c] = goCopy.transform;
					continue;
				}
				Component cCopy = (Component)Activator.CreateInstance( c.GetType(), true );
				cCopy.goOwner = goCopy;
				goCopy.lComponents.Add( cCopy );
				_dicMap[c] = cCopy;
			}

			foreach ( Transform trsfChild in _goOriginal.transform )
			{
				GameObject goChild = CopyObject( trsfChild.gameObject, _dicMap, _lCopies );
				goChild.transform.trsfParent = goCopy.transform;
				goCopy.transform.lChildren.Add( goChild.transform );
			}

			return goCopy;
		}

		private static void CopyFields( Object _original, Object _copy, Dictionary<Object, Object> _dicMap )
		{
			for ( Type t = _original.GetType(); t != typeof( Object ); t = t.BaseType )
			{
				foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					// Private fields of the game's scripts are not copied, even with
					// SerializeField, which Unity's Instantiate copies.
					bool bSerialised = f.IsPublic || t.Assembly == typeof( Object ).Assembly;
					if ( bSerialised && !Attribute.IsDefined( f, typeof( NonSerializedAttribute ) ) && !typeof( Delegate ).IsAssignableFrom( f.FieldType ) )
					{
						f.SetValue( _copy, CopyValue( f.GetValue( _original ), _dicMap ) );
					}
				}
			}
		}

		private static object CopyValue( object _value, Dictionary<Object, Object> _dicMap )
		{
			Object o = _value as Object;
			if ( _value is Material )
			{
				return new Material( (Material)_value );
			}
			if ( (object)o != null )
			{
				Object oCopy;
				return _dicMap.TryGetValue( o, out oCopy ) ? oCopy : o;
			}

			Array tValues = _value as Array;
			if ( tValues != null )
			{
				Array tCopy = (Array)tValues.Clone();
				for ( int i = 0; i < tCopy.Length; i++ )
				{
					tCopy.SetValue( CopyValue( tValues.GetValue( i ), _dicMap ), i );
				}
				return tCopy;
			}

			IList lValues = _value as IList;
			if ( lValues != null )
			{
				IList lCopy = (IList)Activator.CreateInstance( _value.GetType() );
				foreach ( object oValue in lValues )
				{
					lCopy.Add( CopyValue( oValue, _dicMap ) );
				}
				return lCopy;
			}

			// Any other reference, such as an instance of a plain class, is shared by original and
			// copy; Unity copies a serialisable class's fields.
			return _value;
		}
	}
}
