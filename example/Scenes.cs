// The scenes that Unity's scene files would hold, as builders registered under their names:
// just the objects that the scripts look up or hold, with the values of Unity's Inspector.
// Missing art and sound are blank placeholders named after the field that holds them.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public static void Register() {
		Engine.scenes["title"] = Title;
		Engine.scenes["GameOver"] = GameOver;
		Engine.scenes["clear"] = Clear;
		Engine.scenes["endroll"] = Endroll;
		Engine.scenes["stage"] = Stage;
	}

	static GameObject Obj( string name, float x, float y, float z, string tag = "Untagged" ) {
		GameObject go = new GameObject( name );
		go.tag = tag;
		go.transform.position = new Vector3( x, y, z );
		return go;
	}

	// adds a component and gives its empty texture, sound and style fields their placeholders
	static T Add<T>( GameObject go ) where T : Component, new() {
		T c = go.AddComponent<T>();
		foreach( FieldInfo f in typeof( T ).GetFields() ) {
			if( f.DeclaringType.Namespace == "UnityEngine" || f.GetValue( c ) != null ) continue;
			if( f.FieldType == typeof( Texture ) ) f.SetValue( c, new Texture( f.Name ) );
			if( f.FieldType == typeof( AudioClip ) ) f.SetValue( c, new AudioClip( f.Name ) );
			if( f.FieldType == typeof( GUIStyle ) ) f.SetValue( c, new GUIStyle() );
		}
		return c;
	}

	static AudioSource Sound( GameObject go, string clip, bool play ) {
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = new AudioClip( clip );
		if( play ) a.Play();
		return a;
	}

	static Collider Box( GameObject go, float sx, float sy, float sz, bool trigger ) {
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3( sx, sy, sz );
		c.isTrigger = trigger;
		return c;
	}

	static void Title() {
		GameObject go = Obj( "title", 0, 0, 0 );
		go.AddComponent<AudioSource>().clip = Add<title_main>( go ).bgm;
	}

	static void GameOver() {
		GameObject go = Obj( "gameOver", 0, 0, 0 );
		Sound( go, "BGM_gameOver", true );
		Add<gameOver>( go );
	}

	static void Clear() {
		GameObject go = Obj( "clear", 0, 0, 0 );
		go.AddComponent<AudioSource>();
		Add<clear>( go );
	}

	static void Endroll() {
		GameObject go = Obj( "Main Camera", 0, 0, 0, "MainCamera" );
		go.AddComponent<Camera>();
		Sound( go, "BGM_endroll", true );
		Add<getPos>( go ).pauseTime = 2;
	}
}
