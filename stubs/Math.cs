// Stand-in for the Unity 3 engine: the value types and maths helpers that the game's scripts call,
// with Unity's conventions (left-handed, degrees, Euler order Z then X then Y).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float	x;

		public float	y;


		public Vector2( float _x, float _y )
		{
			x = _x;
			y = _y;
		}

		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }


		public static float Angle( Vector2 _from, Vector2 _to )
		{
			double dLength = Math.Sqrt( ( _from.x * _from.x + _from.y * _from.y ) * ( _to.x * _to.x + _to.y * _to.y ) );
			if ( dLength < 1e-12 )
			{
				return 0;
			}
			double dCos = ( _from.x * _to.x + _from.y * _to.y ) / dLength;
			return (float)( Math.Acos( Math.Max( -1.0, Math.Min( 1.0, dCos ) ) ) * 180.0 / Math.PI );
		}


		public static Vector2 operator +( Vector2 _a, Vector2 _b ) { return new Vector2( _a.x + _b.x, _a.y + _b.y ); }

		public static Vector2 operator *( Vector2 _a, float _f ) { return new Vector2( _a.x * _f, _a.y * _f ); }

		public static implicit operator Vector2( Vector3 _v ) { return new Vector2( _v.x, _v.y ); }

		public static implicit operator Vector3( Vector2 _v ) { return new Vector3( _v.x, _v.y, 0 ); }

		public override string ToString() { return "(" + x.ToString( "0.00" ) + ", " + y.ToString( "0.00" ) + ")"; }
	}


	public struct Vector3
	{
		public float	x;

		public float	y;

		public float	z;


		public Vector3( float _x, float _y, float _z )
		{
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }

		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }

		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }

		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }

		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }

		public static Vector3 left { get { return new Vector3( -1, 0, 0 ); } }

		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }


		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return (float)Math.Sqrt( sqrMagnitude ); } }

		public Vector3 normalized { get { return Normalize( this ); } }


		public static Vector3 Normalize( Vector3 _v )
		{
			float fLength = _v.magnitude;
			return fLength > 1e-5f ? _v / fLength : zero;
		}

		public static float Dot( Vector3 _a, Vector3 _b ) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z; }

		public static Vector3 Cross( Vector3 _a, Vector3 _b )
		{
			return new Vector3( _a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x );
		}

		public static float Distance( Vector3 _a, Vector3 _b ) { return ( _a - _b ).magnitude; }

		public static Vector3 Lerp( Vector3 _from, Vector3 _to, float _t )
		{
			return _from + ( _to - _from ) * Mathf.Clamp01( _t );
		}


		public static Vector3 operator +( Vector3 _a, Vector3 _b ) { return new Vector3( _a.x + _b.x, _a.y + _b.y, _a.z + _b.z ); }

		public static Vector3 operator -( Vector3 _a, Vector3 _b ) { return new Vector3( _a.x - _b.x, _a.y - _b.y, _a.z - _b.z ); }

		public static Vector3 operator -( Vector3 _a ) { return new Vector3( -_a.x, -_a.y, -_a.z ); }

		public static Vector3 operator *( Vector3 _a, float _f ) { return new Vector3( _a.x * _f, _a.y * _f, _a.z * _f ); }

		public static Vector3 operator /( Vector3 _a, float _f ) { return new Vector3( _a.x / _f, _a.y / _f, _a.z / _f ); }

		public static bool operator ==( Vector3 _a, Vector3 _b ) { return ( _a - _b ).sqrMagnitude < 1e-10f; }

		public static bool operator !=( Vector3 _a, Vector3 _b ) { return !( _a == _b ); }

		public override bool Equals( object _o ) { return _o is Vector3 && this == (Vector3)_o; }

		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public override string ToString()
		{
			return "(" + x.ToString( "0.00" ) + ", " + y.ToString( "0.00" ) + ", " + z.ToString( "0.00" ) + ")";
		}
	}


	public struct Quaternion
	{
		public float	x;

		public float	y;

		public float	z;

		public float	w;


		public Quaternion( float _x, float _y, float _z, float _w )
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }


		private static Quaternion AngleAxis( float _angle, Vector3 _axis )
		{
			double dHalf = _angle * Math.PI / 360.0;
			Vector3 v = _axis.normalized * (float)Math.Sin( dHalf );
			return new Quaternion( v.x, v.y, v.z, (float)Math.Cos( dHalf ) );
		}

		public static Quaternion Euler( float _x, float _y, float _z )
		{
			return AngleAxis( _y, Vector3.up ) * AngleAxis( _x, Vector3.right ) * AngleAxis( _z, Vector3.forward );
		}

		public static Quaternion Euler( Vector3 _euler )
		{
			return Euler( _euler.x, _euler.y, _euler.z );
		}

		/// <summary>
		/// Angles in 0..360, for a rotation made as Euler makes it.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 vRight = this * Vector3.right;
				Vector3 vUp = this * Vector3.up;
				Vector3 vForward = this * Vector3.forward;
				double dX = Math.Asin( Math.Max( -1.0, Math.Min( 1.0, -vForward.y ) ) );
				double dY = Math.Atan2( vForward.x, vForward.z );
				double dZ = Math.Atan2( vRight.y, vUp.y );
				return new Vector3( Degrees( dX ), Degrees( dY ), Degrees( dZ ) );
			}
		}

		private static float Degrees( double _dRadians )
		{
			double dDegrees = _dRadians * 180.0 / Math.PI;
			dDegrees = ( ( dDegrees % 360.0 ) + 360.0 ) % 360.0;
			return (float)dDegrees;
		}


		public static Quaternion LookRotation( Vector3 _forward )
		{
			return LookRotation( _forward, Vector3.up );
		}

		public static Quaternion LookRotation( Vector3 _forward, Vector3 _upwards )
		{
			Vector3 f = _forward.normalized;
			if ( f.sqrMagnitude < 1e-10f )
			{
				// A zero forward gives identity with no message; Unity gives identity too but logs
				// that the viewing vector is zero.
				return identity;
			}

			Vector3 r = Vector3.Cross( _upwards, f ).normalized;
			if ( r.sqrMagnitude < 1e-10f )
			{
				return FromToRotation( Vector3.forward, f );
			}
			Vector3 u = Vector3.Cross( f, r );

			// Rotation matrix with the columns r, u, f.
			double dTrace = r.x + u.y + f.z;
			Quaternion q;
			if ( dTrace > 0 )
			{
				double s = Math.Sqrt( dTrace + 1.0 ) * 2;
				q = new Quaternion( (float)( ( u.z - f.y ) / s ), (float)( ( f.x - r.z ) / s ), (float)( ( r.y - u.x ) / s ), (float)( 0.25 * s ) );
			}
			else if ( r.x > u.y && r.x > f.z )
			{
				double s = Math.Sqrt( 1.0 + r.x - u.y - f.z ) * 2;
				q = new Quaternion( (float)( 0.25 * s ), (float)( ( u.x + r.y ) / s ), (float)( ( f.x + r.z ) / s ), (float)( ( u.z - f.y ) / s ) );
			}
			else if ( u.y > f.z )
			{
				double s = Math.Sqrt( 1.0 + u.y - r.x - f.z ) * 2;
				q = new Quaternion( (float)( ( u.x + r.y ) / s ), (float)( 0.25 * s ), (float)( ( f.y + u.z ) / s ), (float)( ( f.x - r.z ) / s ) );
			}
			else
			{
				double s = Math.Sqrt( 1.0 + f.z - r.x - u.y ) * 2;
				q = new Quaternion( (float)( ( f.x + r.z ) / s ), (float)( ( f.y + u.z ) / s ), (float)( 0.25 * s ), (float)( ( r.y - u.x ) / s ) );
			}
			return Normalized( q );
		}

		private static Quaternion FromToRotation( Vector3 _from, Vector3 _to )
		{
			Vector3 vAxis = Vector3.Cross( _from, _to );
			if ( vAxis.sqrMagnitude < 1e-10f )
			{
				return Vector3.Dot( _from, _to ) > 0 ? identity : AngleAxis( 180, Vector3.up );
			}
			return AngleAxis( Vector2.Angle( new Vector2( 1, 0 ), new Vector2( Vector3.Dot( _from, _to ), vAxis.magnitude ) ), vAxis );
		}


		/// <summary>
		/// Takes the short way and normalises, so a quaternion edited by hand still gives a rotation.
		/// </summary>
		public static Quaternion Slerp( Quaternion _a, Quaternion _b, float _t )
		{
			_a = Normalized( _a );
			_b = Normalized( _b );
			_t = Mathf.Clamp01( _t );

			double dDot = _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w;
			if ( dDot < 0 )
			{
				dDot = -dDot;
				_b = new Quaternion( -_b.x, -_b.y, -_b.z, -_b.w );
			}

			double dA = 1 - _t;
			double dB = _t;
			if ( dDot < 0.9995 )
			{
				double dTheta = Math.Acos( dDot );
				dA = Math.Sin( ( 1 - _t ) * dTheta ) / Math.Sin( dTheta );
				dB = Math.Sin( _t * dTheta ) / Math.Sin( dTheta );
			}

			return Normalized( new Quaternion( (float)( dA * _a.x + dB * _b.x ), (float)( dA * _a.y + dB * _b.y ),
				(float)( dA * _a.z + dB * _b.z ), (float)( dA * _a.w + dB * _b.w ) ) );
		}

		public static Quaternion Inverse( Quaternion _q )
		{
			float fNorm = _q.x * _q.x + _q.y * _q.y + _q.z * _q.z + _q.w * _q.w;
			return new Quaternion( -_q.x / fNorm, -_q.y / fNorm, -_q.z / fNorm, _q.w / fNorm );
		}

		private static Quaternion Normalized( Quaternion _q )
		{
			float fNorm = (float)Math.Sqrt( _q.x * _q.x + _q.y * _q.y + _q.z * _q.z + _q.w * _q.w );
			return fNorm < 1e-10f ? identity : new Quaternion( _q.x / fNorm, _q.y / fNorm, _q.z / fNorm, _q.w / fNorm );
		}


		public static Quaternion operator *( Quaternion _a, Quaternion _b )
		{
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
				_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z );
		}

		public static Vector3 operator *( Quaternion _q, Vector3 _v )
		{
			Vector3 vAxis = new Vector3( _q.x, _q.y, _q.z );
			Vector3 vT = Vector3.Cross( vAxis, _v ) * 2;
			return _v + vT * _q.w + Vector3.Cross( vAxis, vT );
		}
	}


	public struct Color
	{
		public float	r;

		public float	g;

		public float	b;

		public float	a;


		public Color( float _r, float _g, float _b, float _a )
		{
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public Color( float _r, float _g, float _b ) : this( _r, _g, _b, 1 )
		{
		}

		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }


		public static Color Lerp( Color _a, Color _b, float _t )
		{
			_t = Mathf.Clamp01( _t );
			return new Color( _a.r + ( _b.r - _a.r ) * _t, _a.g + ( _b.g - _a.g ) * _t, _a.b + ( _b.b - _a.b ) * _t, _a.a + ( _b.a - _a.a ) * _t );
		}

		public override string ToString()
		{
			return "RGBA(" + r.ToString( "0.000" ) + ", " + g.ToString( "0.000" ) + ", " + b.ToString( "0.000" ) + ", " + a.ToString( "0.000" ) + ")";
		}
	}


	public static class Mathf
	{
		public const float	PI = (float)Math.PI;


		public static float Sin( float _f ) { return (float)Math.Sin( _f ); }

		public static float Cos( float _f ) { return (float)Math.Cos( _f ); }

		public static float Round( float _f ) { return (float)Math.Round( _f, MidpointRounding.ToEven ); }

		public static int Max( int _a, int _b ) { return Math.Max( _a, _b ); }

		public static float Min( float _a, float _b ) { return Math.Min( _a, _b ); }

		public static float Clamp01( float _f ) { return _f < 0 ? 0 : ( _f > 1 ? 1 : _f ); }

		public static float Lerp( float _a, float _b, float _t ) { return _a + ( _b - _a ) * Clamp01( _t ); }
	}


	public static class Random
	{
		private static System.Random	rndGenerator = new System.Random();


		public static int seed
		{
			set { rndGenerator = new System.Random( value ); }
		}

		public static int Range( int _min, int _max )
		{
			return _max <= _min ? _min : rndGenerator.Next( _min, _max );
		}

		public static float Range( float _min, float _max )
		{
			// The top value is never reached, as NextDouble stays below 1; Unity's float Range can
			// return max.
			return _min + (float)rndGenerator.NextDouble() * ( _max - _min );
		}
	}


	public struct Ray
	{
		public Vector3	origin;

		public Vector3	direction;


		public Ray( Vector3 _origin, Vector3 _direction )
		{
			origin = _origin;
			direction = _direction.normalized;
		}
	}


	public struct RaycastHit
	{
		public Vector3	point;

		public float	distance;

		public Collider	collider;
	}
}
