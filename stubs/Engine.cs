// Stand-in for the Unity 3 engine: time, input, logging, ray casts, layers, screen, fog, levels and
// resources, as far as the game's scripts call them. No asset or scene files exist here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double	dTime;

		private static float	fDeltaTime;

		public static float		timeScale = 1;


		public static float time { get { return (float)dTime; } }

		public static float deltaTime { get { return fDeltaTime; } }

		/// <summary>
		/// Returns the frame's delta unsmoothed, where Unity averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return fDeltaTime; } }


		internal static void Advance( float _fDelta )
		{
			fDeltaTime = _fDelta * timeScale;
			dTime += fDeltaTime;
		}

		internal static void Clear()
		{
			dTime = 0;
			fDeltaTime = 0;
			timeScale = 1;
		}
	}


	/// <summary>
	/// GetButtonDown and GetButtonUp are true for the one frame after the change.
	/// </summary>
	public static class Input
	{
		private static Dictionary<string, float>	dicAxes = new Dictionary<string, float>();

		private static HashSet<string>	hsHeld = new HashSet<string>();

		private static HashSet<string>	hsPendingDown = new HashSet<string>();

		private static HashSet<string>	hsPendingUp = new HashSet<string>();

		private static HashSet<string>	hsDown = new HashSet<string>();

		private static HashSet<string>	hsUp = new HashSet<string>();


		public static float GetAxis( string _axisName )
		{
			float fValue;
			// An axis takes the set value at once, without the gravity and sensitivity easing
			// Unity gives key axes, and an unknown name gives 0 where Unity reports an error that
			// the axis is not set up.
			return dicAxes.TryGetValue( _axisName, out fValue ) ? fValue : 0;
		}

		public static bool GetButtonDown( string _buttonName )
		{
			return hsDown.Contains( _buttonName );
		}

		public static bool GetButtonUp( string _buttonName )
		{
			return hsUp.Contains( _buttonName );
		}


		internal static void SetAxis( string _sName, float _fValue )
		{
			dicAxes[_sName] = _fValue;
		}

		internal static void SetButton( string _sName, bool _bHeld )
		{
			if ( _bHeld && hsHeld.Add( _sName ) )
			{
				hsPendingDown.Add( _sName );
			}
			else if ( !_bHeld && hsHeld.Remove( _sName ) )
			{
				hsPendingUp.Add( _sName );
			}
		}

		internal static void NextFrame()
		{
			hsDown = hsPendingDown;
			hsUp = hsPendingUp;
			hsPendingDown = new HashSet<string>();
			hsPendingUp = new HashSet<string>();
		}

		internal static void Clear()
		{
			dicAxes.Clear();
			hsHeld.Clear();
			hsPendingDown.Clear();
			hsPendingUp.Clear();
			hsDown.Clear();
			hsUp.Clear();
		}
	}


	public static class Debug
	{
		public static void Log( object _message )
		{
			Console.WriteLine( _message );
		}

		public static void LogWarning( object _message )
		{
			Console.WriteLine( "Warning: " + _message );
		}

		public static void LogError( object _message )
		{
			Console.WriteLine( "Error: " + _message );
		}
	}


	/// <summary>
	/// Ray casts against the enabled sphere and box colliders (boxes axis-aligned) of active objects; as
	/// in Unity, a collider that holds the ray's origin is not hit.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast( Vector3 _origin, Vector3 _direction, float _distance, int _layerMask )
		{
			RaycastHit hit;
			return Raycast( new Ray( _origin, _direction ), out hit, _distance, _layerMask );
		}

		public static bool Raycast( Vector3 _origin, Vector3 _direction, out RaycastHit _hitInfo, float _distance, int _layerMask )
		{
			return Raycast( new Ray( _origin, _direction ), out _hitInfo, _distance, _layerMask );
		}

		public static bool Raycast( Ray _ray, out RaycastHit _hitInfo, float _distance, int _layerMask )
		{
			_hitInfo = new RaycastHit();
			_hitInfo.distance = float.MaxValue;

			foreach ( GameObject go in Scene.lObjects )
			{
				if ( !go.active || ( _layerMask & ( 1 << go.layer ) ) == 0 )
				{
					continue;
				}

				foreach ( Component c in go.lComponents )
				{
					Collider col = c as Collider;
					if ( col == null || !col.enabled )
					{
						continue;
					}

					float fDistance = Distance( _ray, col );
					if ( fDistance >= 0 && fDistance <= _distance && fDistance < _hitInfo.distance )
					{
						_hitInfo.distance = fDistance;
						_hitInfo.point = _ray.origin + _ray.direction * fDistance;
						_hitInfo.collider = col;
					}
				}
			}

			return _hitInfo.collider != null;
		}

		private static float Distance( Ray _ray, Collider _col )
		{
			SphereCollider sphere = _col as SphereCollider;
			if ( sphere != null )
			{
				Vector3 vToCenter = sphere.transform.position + sphere.transform.rotation * sphere.center - _ray.origin;
				float fAlong = Vector3.Dot( vToCenter, _ray.direction );
				float fSide = vToCenter.sqrMagnitude - fAlong * fAlong;
				float fRadius2 = sphere.radius * sphere.radius;
				if ( fSide > fRadius2 )
				{
					return -1;
				}
				float fHalfChord = (float)Math.Sqrt( fRadius2 - fSide );
				return fAlong - fHalfChord >= 0 ? fAlong - fHalfChord : -1;
			}

			BoxCollider box = _col as BoxCollider;
			if ( box == null )
			{
				return -1;
			}

			Vector3 vMin = box.transform.position + box.center - box.size / 2;
			Vector3 vMax = box.transform.position + box.center + box.size / 2;
			float[] tOrigin = { _ray.origin.x, _ray.origin.y, _ray.origin.z };
			float[] tDirection = { _ray.direction.x, _ray.direction.y, _ray.direction.z };
			float[] tMin = { vMin.x, vMin.y, vMin.z };
			float[] tMax = { vMax.x, vMax.y, vMax.z };
			float fNear = 0;
			float fFar = float.MaxValue;
			bool bInside = true;
			for ( int i = 0; i < 3; i++ )
			{
				bInside &= tOrigin[i] > tMin[i] && tOrigin[i] < tMax[i];
				if ( Math.Abs( tDirection[i] ) < 1e-8f )
				{
					if ( tOrigin[i] < tMin[i] || tOrigin[i] > tMax[i] )
					{
						return -1;
					}
					continue;
				}
				float f1 = ( tMin[i] - tOrigin[i] ) / tDirection[i];
				float f2 = ( tMax[i] - tOrigin[i] ) / tDirection[i];
				fNear = Math.Max( fNear, Math.Min( f1, f2 ) );
				fFar = Math.Min( fFar, Math.Max( f1, f2 ) );
			}
			return fNear <= fFar && !bInside ? fNear : -1;
		}
	}


	public static class LayerMask
	{
		private static readonly string[]	tLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
			"Player", "Environment", "BulletPlayer", "EnvEnemy", "", "", "", "", "", "", "", "", "BulletEnemy" };


		public static int NameToLayer( string _layerName )
		{
			return _layerName == "" ? -1 : Array.IndexOf( tLayers, _layerName );
		}
	}


	public static class Screen
	{
		/// <summary>
		/// A fixed size, where Unity gives the window's.
		/// </summary>
		public static int width { get { return 1024; } }

		public static int height { get { return 768; } }
	}


	public static class RenderSettings
	{
		public static Color	fogColor = Color.white;

		public static float	fogEndDistance = 300;
	}


	/// <summary>
	/// No scene files exist: loading a level records and logs its name.
	/// </summary>
	public static class Application
	{
		private static string	sLoadedLevelName = "";


		public static string loadedLevelName { get { return sLoadedLevelName; } }

		public static void LoadLevel( string _name )
		{
			// Every object stays in the scene, where Unity's LoadLevel destroys those not marked
			// to survive the load.
			sLoadedLevelName = _name;
			Debug.Log( "Application: load level " + _name );
		}

		internal static void Clear()
		{
			sLoadedLevelName = "";
		}
	}


	/// <summary>
	/// No asset files exist: a blank AudioClip named after the path stands for each one.
	/// </summary>
	public static class Resources
	{
		public static Object Load( string _path, Type _systemTypeInstance )
		{
			// Never null: an object of the given type is made for any path, where Unity returns
			// null when no asset is at that path.
			Object o = (Object)Activator.CreateInstance( _systemTypeInstance );
			o.name = _path;
			return o;
		}
	}
}
