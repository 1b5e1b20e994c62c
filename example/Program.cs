// The start: loads a scene by name (default title), then runs the frame loop on typed lines
// "SECONDS [KEY ...] [mouse=X,Y] [click] [look=DX,DY]" and prints what happened after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main( string[] args ) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// LoadLevel and then LoadPending, the same pair of calls the tests' Load makes, bring in
		// the named scene (title by default) before the first Print.
		Application.LoadLevel( args.Length > 0 ? args[0] : "title" );
		Engine.LoadPending();
		Print();
		string line;
		while( !Engine.quit && ( line = Console.ReadLine() ) != null ) {
			string error = Run( line );
			// Lines that are blank or only a '#' comment run no frames and print nothing; a line
			// that cannot be read prints its error instead of the state.
			if( error != null ) Console.WriteLine( error );
			else if( line.Split( '#' )[0].Trim() != "" ) Print();
		}
	}

	// runs one typed line; returns an error text for a line it cannot read
	public static string Run( string line ) {
		// Drops everything from the first '#', then splits on any whitespace (a null separator
		// array) and drops empty words: "1.5 W look=2,0 # turn" gives 1.5, W and look=2,0.
		string[] words = line.Split( '#' )[0].Split( (char[])null, StringSplitOptions.RemoveEmptyEntries );
		if( words.Length == 0 ) return null;
		float seconds;
		if( !float.TryParse( words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds ) ) return "not a number of seconds: " + words[0];
		// Held keys and look deltas last only for this line's frames; Run does not reset
		// mousePosition or click.
		Input.held.Clear();
		Input.lookX = Input.lookY = 0;
		foreach( string w in words[1..] ) {
			KeyCode key;
			// Any word with '=' has the text after its first '=' split on commas, and each part is
			// parsed or becomes NaN: "mouse=200" yields one number and "look=a,b" two NaNs, and
			// both are rejected below; parts past the second are ignored.
			float[] xy = w.Contains( "=" ) ? Array.ConvertAll( w.Substring( w.IndexOf( '=' ) + 1 ).Split( ',' ), s => float.TryParse( s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v ) ? v : float.NaN ) : null;
			if( xy != null && ( xy.Length < 2 || Array.Exists( xy, float.IsNaN ) ) ) return "not two numbers: " + w;
			if( w == "click" ) Input.click = true;
			else if( w.StartsWith( "mouse=" ) ) Input.mousePosition = new Vector3( xy[0], xy[1], 0 );
			else if( w.StartsWith( "look=" ) ) { Input.lookX = xy[0]; Input.lookY = xy[1]; }
			else if( Enum.TryParse( w, out key ) ) Input.held.Add( key );
			else return "unknown input: " + w;
		}
		// The frame count is seconds over deltaTime, rounded: with a deltaTime of 0.02, "0.5" runs
		// 25 frames and "0.005" none; a frame that sets quit stops the rest.
		for( int i = (int)Math.Round( seconds/Time.deltaTime ); i > 0 && !Engine.quit; i-- ) Engine.Frame();
		return null;
	}

	static void Print() {
		GameObject player = GameObject.FindGameObjectWithTag( "Player" );
		Console.WriteLine( string.Format( CultureInfo.InvariantCulture, "t={0:0.00} scene={1}{2}", Time.time, Engine.scene,
			player == null ? "" : " player=" + player.transform.position ) );
		foreach( string l in Engine.log ) Console.WriteLine( "  " + l );
		Engine.log.Clear();
		SortedDictionary<string, int> clones = new SortedDictionary<string, int>();
		foreach( GameObject go in Engine.objects ) {
			if( go.name.EndsWith( "(Clone)" ) ) clones[go.name] = clones.GetValueOrDefault( go.name ) + 1;
			if( !go.activeSelf ) Console.WriteLine( "  inactive: " + go.name );
			Renderer r = go.renderer;
			if( r != null ) foreach( var t in r.material.textures ) Console.WriteLine( "  " + go.name + " " + t.Key + ": " + t.Value.name );
		}
		foreach( var c in clones ) Console.WriteLine( "  clone: " + c.Key + " x" + c.Value );
		foreach( string d in GUI.drawn ) Console.WriteLine( "  gui: " + d );
	}
}
