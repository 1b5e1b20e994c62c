// Stand-in for Unity 4's physics with axis-aligned boxes: Collider (a box of a given size at its
// object), CharacterController (a 1 x 2 x 1 box that Move slides and lands; rays see its upright
// capsule), Rigidbody gravity, trigger enter/exit, collision stay and Physics.Raycast, as far as
// the scripts use them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3( 1, 1, 1 );

		internal Vector3 Min( Vector3 at ) { return at - size/2; }
		internal Vector3 Max( Vector3 at ) { return at + size/2; }
		internal bool Live { get { return gameObject.activeSelf && Engine.objects.Contains( gameObject ); } }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;

		public CharacterController() { size = new Vector3( 1, 2, 1 ); }

		// moves sideways unless a solid box is in the way, then falls or rises and lands on top
		public void Move( Vector3 motion ) {
			Vector3 p = transform.position;
			Vector3 side = new Vector3( p.x + motion.x, p.y, p.z + motion.z );
			if( Physics.Blocking( this, side ) == null ) p = side;
			else if( Physics.Blocking( this, new Vector3( side.x, p.y, p.z ) ) == null ) p.x = side.x;
			else if( Physics.Blocking( this, new Vector3( p.x, p.y, side.z ) ) == null ) p.z = side.z;
			isGrounded = Physics.Fall( this, ref p, motion.y );
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity;
		public float fallSpeed;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		const float EPS = 0.001f;
		static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		internal static void Clear() { inside.Clear(); }

		static List<Collider> All() {
			List<Collider> all = new List<Collider>();
			foreach( GameObject go in Engine.objects )
				if( go.activeSelf )
					foreach( Component c in go.components ) if( c is Collider ) all.Add( (Collider)c );
			return all;
		}

		static bool Overlap( Collider a, Vector3 at, Collider b, float eps ) {
			Vector3 amin = a.Min( at ), amax = a.Max( at ), bmin = b.Min( b.transform.position ), bmax = b.Max( b.transform.position );
			return amin.x < bmax.x - eps && amax.x > bmin.x + eps && amin.y < bmax.y - eps && amax.y > bmin.y + eps
				&& amin.z < bmax.z - eps && amax.z > bmin.z + eps;
		}

		static bool Solid( Collider c, Collider self ) {
			return !c.isTrigger && c.gameObject != self.gameObject && !( c is CharacterController );
		}

		// the solid box that a collider placed at 'at' would overlap
		internal static Collider Blocking( Collider self, Vector3 at ) {
			foreach( Collider c in All() ) if( Solid( c, self ) && Overlap( self, at, c, EPS ) ) return c;
			return null;
		}

		// moves p by dy; landing on the top of a solid box below stops it: true when it landed
		internal static bool Fall( Collider self, ref Vector3 p, float dy ) {
			float bottom = p.y - self.size.y/2;
			Vector3 to = new Vector3( p.x, p.y + dy, p.z );
			float top = float.MinValue;
			foreach( Collider c in All() )
				if( Solid( c, self ) && Overlap( self, to, c, EPS ) ) {
					float t = c.Max( c.transform.position ).y;
					if( dy <= 0 && t <= bottom + EPS*10 ) { if( t > top ) top = t; }
					else if( dy > 0 ) return false;
				}
			if( top > float.MinValue ) {
				p.y = top + self.size.y/2;
				return true;
			}
			p = to;
			return false;
		}

		// the physics step: rigidbody gravity, trigger enter/exit, collision stay
		internal static void Step() {
			List<Collider> all = All();
			foreach( Collider m in all ) {
				Rigidbody body = m.rigidbody;
				if( body != null && body.useGravity ) {
					body.fallSpeed += 9.81f*Time.deltaTime;
					Vector3 p = m.transform.position;
					if( Fall( m, ref p, -body.fallSpeed*Time.deltaTime ) ) body.fallSpeed = 0;
					m.transform.position = p;
				}
			}
			inside.RemoveWhere( pair => !pair.Item1.Live || !pair.Item2.Live );
			foreach( Collider m in all ) {
				if( !( m is CharacterController ) && m.rigidbody == null ) continue;
				Vector3 at = m.transform.position;
				foreach( Collider c in all ) {
					if( c.gameObject == m.gameObject ) continue;
					if( c.isTrigger ) {
						bool now = Overlap( m, at, c, 0 ), was = inside.Contains( ( m, c ) );
						if( now == was ) continue;
						string message = now ? "OnTriggerEnter" : "OnTriggerExit";
						if( now ) inside.Add( ( m, c ) ); else inside.Remove( ( m, c ) );
						m.gameObject.SendMessage( message, c );
						c.gameObject.SendMessage( message, m );
					} else if( Solid( c, m ) && Overlap( m, at, c, -EPS*10 ) ) {
						m.gameObject.SendMessage( "OnCollisionStay", new Collision { collider = c } );
					}
				}
			}
		}

		public static bool Raycast( Ray ray, out RaycastHit hit, float maxDistance ) {
			return Raycast( ray, out hit, maxDistance, -1 );
		}

		// the nearest solid box (a character controller: its upright capsule, radius 0.5) on a layer in
		// the mask, skipping those that hold the ray's start
		public static bool Raycast( Ray ray, out RaycastHit hit, float maxDistance, int layerMask ) {
			hit = new RaycastHit();
			float best = maxDistance;
			foreach( Collider c in All() ) {
				if( c.isTrigger || ( ( 1 << c.gameObject.layer ) & layerMask ) == 0 ) continue;
				float t = c is CharacterController ? Upright( c, ray ) : Slabs( c, ray );
				if( t < 0 || t > best ) continue;
				best = t;
				hit.point = ray.origin + ray.direction*t;
				hit.distance = t;
				hit.collider = c;
			}
			return hit.collider != null;
		}

		// where a ray enters a box, or -1
		static float Slabs( Collider c, Ray ray ) {
			Vector3 min = c.Min( c.transform.position ), max = c.Max( c.transform.position );
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = 0, far = float.MaxValue;
			bool inside = true;
			for( int i = 0; i < 3; i++ ) {
				if( o[i] <= lo[i] || o[i] >= hi[i] ) inside = false;
				if( d[i] == 0 ) {
					if( o[i] < lo[i] || o[i] > hi[i] ) return -1;
					continue;
				}
				float t1 = ( lo[i] - o[i] )/d[i], t2 = ( hi[i] - o[i] )/d[i];
				near = System.Math.Max( near, System.Math.Min( t1, t2 ) );
				far = System.Math.Min( far, System.Math.Max( t1, t2 ) );
			}
			return inside || near > far ? -1 : near;
		}

		// where a ray enters the side of an upright capsule of the controller's size, or -1
		static float Upright( Collider c, Ray ray ) {
			Vector3 p = c.transform.position, o = ray.origin - p, d = ray.direction;
			float r = c.size.x/2, a = d.x*d.x + d.z*d.z, b = 2*( o.x*d.x + o.z*d.z ), k = o.x*o.x + o.z*o.z - r*r;
			float disc = b*b - 4*a*k;
			if( k <= 0 || a < 1e-9f || disc < 0 ) return -1;
			float t = ( -b - (float)System.Math.Sqrt( disc ) )/( 2*a );
			return t < 0 || System.Math.Abs( o.y + d.y*t ) > c.size.y/2 ? -1 : t;
		}
	}
}
