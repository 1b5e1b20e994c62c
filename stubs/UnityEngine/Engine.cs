// Stand-in for Unity 4's player loop and its static services (Time, Input, Screen, Application,
// PlayerPrefs, Resources, Debug). Engine runs one frame of 0.02 s as SCENES.md says and keeps
// the log of what happened (scenes, sounds, animations, Debug.Log) for the example to print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<GameObject> destroys = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> log = new List<string>();
		public static string scene, pendingLevel;
		public static bool quit;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Log( string line ) { log.Add( line ); }

		// calls a script's method by name, as Unity's messages do; an error is logged, as Unity does
		public static void Call( Component c, string name, object value = null ) {
			Type t = c.GetType();
			string key = t.FullName + "." + name;
			MethodInfo m;
			if( !methods.TryGetValue( key, out m ) ) {
				m = t.GetMethod( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				methods[key] = m;
			}
			if( m == null ) return;
			try {
				m.Invoke( c, m.GetParameters().Length == 0 ? null : new object[] { value } );
			} catch( TargetInvocationException e ) {
				Log( "error in " + t.Name + "." + name + ": " + e.InnerException );
			}
		}

		static void Each( string name ) {
			foreach( GameObject go in objects.ToArray() )
				foreach( Component c in go.components.ToArray() ) {
					MonoBehaviour b = c as MonoBehaviour;
					if( b == null || !go.activeSelf || !b.enabled ) continue;
					if( name == "Start" ) {
						if( b.started ) continue;
						b.started = true;
					} else if( !b.started ) continue;
					Call( b, name );
				}
		}

		// one frame: Start, FixedUpdate, physics, Update, LateUpdate, OnGUI, destroys, level load
		public static void Frame() {
			Each( "Start" );
			Each( "FixedUpdate" );
			Physics.Step();
			Each( "Update" );
			Each( "LateUpdate" );
			GUI.drawn.Clear();
			GUI.color = new Color( 1, 1, 1, 1 );
			Each( "OnGUI" );
			foreach( GameObject go in destroys ) {
				objects.Remove( go );
				if( !go.name.EndsWith( "(Clone)" ) ) Log( "gone: " + go.name );
			}
			destroys.Clear();
			Input.EndFrame();
			Time.time += Time.deltaTime;
			LoadPending();
		}

		// runs the builder of the level that Application.LoadLevel asked for, after removing every object
		public static void LoadPending() {
			if( pendingLevel == null ) return;
			string name = pendingLevel;
			pendingLevel = null;
			if( !scenes.ContainsKey( name ) ) {
				Log( "unknown scene " + name + ": nothing loaded" );
				return;
			}
			objects.Clear();
			Physics.Clear();
			scene = name;
			Log( "scene loaded: " + name );
			scenes[name]();
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s every frame in this stub, whereas Unity's deltaTime is the measured time
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time;
	}

	public enum KeyCode { A, D, G, P, S, W }

	public enum WrapMode { Default, Once, Loop }

	public static class Input
	{
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool click;
		public static float lookX, lookY;

		public static bool GetKey( KeyCode key ) { return held.Contains( key ); }
		public static bool GetKeyDown( KeyCode key ) { return held.Contains( key ) && !before.Contains( key ); }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && click; }

		/// <summary>
		/// Horizontal and Vertical jump straight to -1, 0 or 1 from the WASD keys alone here, while
		/// Unity smooths these axes and also reads the arrow keys.
		/// </summary>
		public static float GetAxis( string axis ) {
			switch( axis ) {
			case "Horizontal": return ( GetKey( KeyCode.D ) ? 1 : 0 ) - ( GetKey( KeyCode.A ) ? 1 : 0 );
			case "Vertical": return ( GetKey( KeyCode.W ) ? 1 : 0 ) - ( GetKey( KeyCode.S ) ? 1 : 0 );
			case "Mouse X": return lookX;
			case "Mouse Y": return lookY;
			}
			return 0;
		}

		internal static void EndFrame() {
			before = new HashSet<KeyCode>( held );
			click = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 x 768 here; Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool lockCursor;
	}

	public static class Application
	{
		public static void LoadLevel( string name ) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; Engine.Log( "application quit" ); }
	}

	// strings kept for the run and in a file in the working folder
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs() {
			if( prefs == null ) {
				prefs = new Dictionary<string, string>();
				if( File.Exists( FILE ) )
					foreach( string line in File.ReadAllLines( FILE ) ) {
						int i = line.IndexOf( '=' );
						if( i > 0 ) prefs[line.Substring( 0, i )] = line.Substring( i + 1 );
					}
			}
			return prefs;
		}

		public static string GetString( string key ) {
			string v;
			return Prefs().TryGetValue( key, out v ) ? v : "";
		}

		/// <summary>
		/// Each call rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetString( string key, string value ) {
			Prefs()[key] = value;
			List<string> lines = new List<string>();
			foreach( KeyValuePair<string, string> p in prefs ) lines.Add( p.Key + "=" + p.Value );
			File.WriteAllLines( FILE, lines );
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Always gives a new Texture named after the path, whatever type is asked for and whether
		/// or not such an asset exists; Unity gives null when nothing is found.
		/// </summary>
		public static Object Load( string path, Type type ) { return new Texture( path ); }
		public static void UnloadAsset( Object asset ) { }
	}

	public static class Debug
	{
		public static void Log( object message ) { Engine.Log( "Debug.Log: " + message ); }
		public static void DrawLine( Vector3 start, Vector3 end ) { }
		public static void DrawRay( Vector3 start, Vector3 dir ) { }
	}
}
