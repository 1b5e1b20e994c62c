// Stand-in for Unity 4's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): the members that the scripts call. Objects live in Engine's scene list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity overloads == so that a destroyed object equals null; this stub has no such operator,
	/// so a reference to a destroyed object stays non-null.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Only GameObjects are queued; destroying a component does nothing here, while Unity
		/// removes that component.
		/// </summary>
		public static void Destroy( Object obj ) {
			GameObject go = obj as GameObject;
			if( go != null && !Engine.destroys.Contains( go ) ) Engine.destroys.Add( go );
		}

		// copies the object and its components, named original + "(Clone)"; its scripts start anew
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) {
			GameObject src = (GameObject)original;
			GameObject copy = new GameObject( src.name + "(Clone)" );
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.activeSelf = src.activeSelf;
			copy.components.Clear();
			foreach( Component c in src.components ) {
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add( k );
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		public GameObject( string name ) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add( this );
		}

		// takes the object out of the scene, as a prefab that Instantiate copies
		public GameObject MakePrefab() {
			Engine.objects.Remove( this );
			return this;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add( c );
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent( typeof( T ) ); }

		public Component GetComponent( Type type ) {
			foreach( Component c in components ) if( type.IsInstanceOfType( c ) ) return c;
			return null;
		}

		public void SetActive( bool value ) { activeSelf = value; }

		public void SendMessage( string methodName ) { SendMessage( methodName, null ); }

		// calls the method on each script of the object, with the value where it takes one
		public void SendMessage( string methodName, object value ) {
			foreach( Component c in components.ToArray() )
				if( c is MonoBehaviour ) Engine.Call( c, methodName, value );
		}

		public static GameObject Find( string name ) {
			foreach( GameObject go in Engine.objects ) if( go.activeSelf && go.name == name ) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag( string tag ) {
			GameObject[] all = FindGameObjectsWithTag( tag );
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that no object carries gives an empty array here, whereas Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag( string tag ) {
			return Engine.objects.FindAll( go => go.activeSelf && go.tag == tag ).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		internal Component Copy() { return (Component)MemberwiseClone(); }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Light light { get { return gameObject.light; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return gameObject.GetComponent( type ); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3( 1, 1, 1 );
		Quaternion rot = Quaternion.identity;

		public Quaternion rotation { get { return rot; } set { rot = value.normalized; } }
		/// <summary>
		/// With no parent hierarchy here, local and world rotation are the same value.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rot.eulerAngles; } set { rot = Quaternion.Euler( value.x, value.y, value.z ); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Vector3 forward { get { return rot*new Vector3( 0, 0, 1 ); } }
		public Vector3 right { get { return rot*new Vector3( 1, 0, 0 ); } }

		public void Rotate( float x, float y, float z ) { rotation = rot*Quaternion.Euler( x, y, z ); }
		public void Translate( float x, float y, float z ) { Translate( new Vector3( x, y, z ) ); }
		public void Translate( Vector3 v ) { position = position + rot*v; }
		public void LookAt( Vector3 target ) {
			if( ( target - position ).magnitude > 1e-5f ) rotation = Quaternion.LookRotation( target - position );
		}
		public Vector3 TransformDirection( Vector3 v ) { return rot*v; }
		public Vector3 TransformPoint( Vector3 v ) {
			return position + rot*new Vector3( v.x*localScale.x, v.y*localScale.y, v.z*localScale.z );
		}
	}
}
