// Stand-in for Unity 4's math types (Vector3, Vector4, Quaternion, Mathf, Random, Color, Rect):
// the members that the scripts call, with Unity's conventions (left-handed axes, Euler order Z, X, Y).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x*x + y*y + z*z ); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this/m : zero; } }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float f ) { return new Vector3( a.x*f, a.y*f, a.z*f ); }
		public static Vector3 operator *( float f, Vector3 a ) { return a*f; }
		public static Vector3 operator /( Vector3 a, float f ) { return new Vector3( a.x/f, a.y/f, a.z/f ); }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x ); }
		public override string ToString() { return string.Format( "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z ); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color( 1, 0, 0, 1 ); } }
		public static implicit operator Color( Vector4 v ) { return new Color( v.x, v.y, v.z, v.w ); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// Prints bare numbers such as (0,0,100,50), not Unity's form with x:, y:, width: and
		/// height: labels.
		/// </summary>
		public override string ToString() { return string.Format( "({0:0.##},{1:0.##},{2:0.##},{3:0.##})", x, y, width, height ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion operator *( Quaternion a, Quaternion b ) {
			return new Quaternion(
				a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y,
				a.w*b.y - a.x*b.z + a.y*b.w + a.z*b.x,
				a.w*b.z + a.x*b.y - a.y*b.x + a.z*b.w,
				a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v ) {
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v )*2;
			return v + t*q.w + Vector3.Cross( u, t );
		}

		static Quaternion Axis( float deg, float ax, float ay, float az ) {
			double h = deg*Math.PI/360;
			float s = (float)Math.Sin( h );
			return new Quaternion( ax*s, ay*s, az*s, (float)Math.Cos( h ) );
		}

		public static Quaternion Euler( float x, float y, float z ) {
			return Axis( y, 0, 1, 0 )*Axis( x, 1, 0, 0 )*Axis( z, 0, 0, 1 );
		}

		public Quaternion normalized {
			get {
				float m = (float)Math.Sqrt( x*x + y*y + z*z + w*w );
				return m < 1e-6f ? identity : new Quaternion( x/m, y/m, z/m, w/m );
			}
		}

		public Vector3 eulerAngles {
			get {
				Quaternion q = normalized;
				Vector3 r = q*new Vector3( 1, 0, 0 ), u = q*new Vector3( 0, 1, 0 ), f = q*new Vector3( 0, 0, 1 );
				double ex = Math.Asin( Math.Clamp( -f.y, -1, 1 ) ), ey, ez;
				if( Math.Abs( f.y ) < 0.9999f ) {
					ey = Math.Atan2( f.x, f.z );
					ez = Math.Atan2( r.y, u.y );
				} else {
					ey = Math.Atan2( -r.z, r.x );
					ez = 0;
				}
				return new Vector3( Wrap( ex ), Wrap( ey ), Wrap( ez ) );
			}
			set { this = Euler( value.x, value.y, value.z ); }
		}

		static float Wrap( double rad ) {
			float d = (float)( rad*180/Math.PI ) % 360;
			if( d < 0 ) d += 360;
			return d >= 359.9999f ? 0 : d;
		}

		public static Quaternion LookRotation( Vector3 forward ) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross( Vector3.up, f ).normalized;
			if( r.magnitude < 0.5f ) r = new Vector3( 1, 0, 0 );
			Vector3 u = Vector3.Cross( f, r );
			// rotation matrix with columns r, u, f
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float t = m00 + m11 + m22;
			if( t > 0 ) {
				float s = (float)Math.Sqrt( t + 1 )*2;
				return new Quaternion( ( m21 - m12 )/s, ( m02 - m20 )/s, ( m10 - m01 )/s, s/4 );
			}
			if( m00 > m11 && m00 > m22 ) {
				float s = (float)Math.Sqrt( 1 + m00 - m11 - m22 )*2;
				return new Quaternion( s/4, ( m01 + m10 )/s, ( m02 + m20 )/s, ( m21 - m12 )/s );
			}
			if( m11 > m22 ) {
				float s = (float)Math.Sqrt( 1 + m11 - m00 - m22 )*2;
				return new Quaternion( ( m01 + m10 )/s, s/4, ( m12 + m21 )/s, ( m02 - m20 )/s );
			}
			float s2 = (float)Math.Sqrt( 1 + m22 - m00 - m11 )*2;
			return new Quaternion( ( m02 + m20 )/s2, ( m12 + m21 )/s2, s2/4, ( m10 - m01 )/s2 );
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sqrt( float f ) { return (float)Math.Sqrt( f ); }
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Cos( float f ) { return (float)Math.Cos( f ); }
		public static float Atan( float f ) { return (float)Math.Atan( f ); }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed of 1 gives the same numbers on every run, whereas Unity seeds its
		/// generator differently each time the player starts.
		/// </summary>
		static System.Random rnd = new System.Random( 1 );
		public static float Range( float min, float max ) { return min + (float)rnd.NextDouble()*( max - min ); }
		public static int Range( int min, int max ) { return max <= min ? min : rnd.Next( min, max ); }
	}
}
