/*
 * A base for the test classes that loads scenes through the example's builders and drives them
 * with Program.Run. Engine and player state are statics shared by every test, so the constructor
 * resets them, and the assembly attribute runs the tests one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// loads scenes through the example's builders and drives them with its typed lines
public abstract class Harness
{
	protected Harness() {
		Scenes.Register();
		Engine.quit = false;
		Engine.pendingLevel = null;
		playerControl.pause = false;
		Engine.log.Clear();
	}

	protected static void Load( string scene ) {
		Application.LoadLevel( scene );
		Engine.LoadPending();
	}

	protected static void Play( string line ) { Assert.Null( Program.Run( line ) ); }

	protected static GameObject Obj( string name ) { return GameObject.Find( name ); }

	protected static T Get<T>( string name ) where T : Component { return Obj( name ).GetComponent<T>(); }

	protected static string Log { get { return string.Join( "\n", Engine.log ); } }

	protected static string Gui { get { return string.Join( "\n", GUI.drawn ); } }

	protected static playerControl Player { get { return Get<playerControl>( "Player" ); } }

	/// <summary>
	/// Keeps the current height, so a body moved over other ground keeps the y it had.
	/// </summary>
	protected static void Place( string name, float x, float z ) {
		Transform t = Obj( name ).transform;
		t.position = new Vector3( x, t.position.y, z );
	}
}
