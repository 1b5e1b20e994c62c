// Stand-in for Unity 4's GUI, assets and media components (GUI, GUIStyle, Texture, AudioClip,
// AudioSource, Animation, Light, Camera, Renderer, Material): they keep their state, and what is
// drawn, played or animated is recorded for the example to print. Nothing is rendered or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture() { }
		public Texture( string name ) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip( string name ) { this.name = name; }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	// records what OnGUI draws in the current frame
	public static class GUI
	{
		public static List<string> drawn = new List<string>();
		public static Color color = new Color( 1, 1, 1, 1 );

		static void Add( string what, Rect rect ) {
			drawn.Add( what + " " + rect + ( color.a < 1 ? string.Format( " alpha {0:0.00}", color.a ) : "" ) );
		}

		public static void DrawTexture( Rect rect, Texture tex ) { Add( tex == null ? "null" : tex.name, rect ); }
		public static void DrawTextureWithTexCoords( Rect rect, Texture tex, Rect coords ) {
			Add( ( tex == null ? "null" : tex.name ) + " uv" + coords, rect );
		}
		/// <summary>
		/// The style is ignored here, so no font size or colour is applied, unlike Unity's
		/// GUI.Label.
		/// </summary>
		public static void Label( Rect rect, string text, GUIStyle style ) { Add( "\"" + text + "\"", rect ); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// isPlaying stays true until Stop is called here, whereas Unity's read-only isPlaying
		/// turns false when the clip ends.
		/// </summary>
		public bool loop, isPlaying;
		public float volume = 1, pitch = 1;

		static string Name( AudioClip c ) { return c == null ? "null" : c.name; }

		public void Play() {
			isPlaying = true;
			Engine.Log( "sound " + gameObject.name + ": " + Name( clip ) + ( loop ? " (loop)" : "" ) );
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot( AudioClip c ) { PlayOneShot( c, 1 ); }
		/// <summary>
		/// volumeScale is ignored here; Unity scales the clip's volume by it.
		/// </summary>
		public void PlayOneShot( AudioClip c, float volumeScale ) { Engine.Log( "sound " + gameObject.name + ": " + Name( c ) + " once" ); }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public string playing;

		public void Play() { Play( "default" ); }
		public void Play( string name ) {
			playing = name;
			Engine.Log( "animation " + gameObject.name + ": " + name );
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag( "MainCamera" );
				return go == null ? null : go.camera;
			}
		}
	}

	public class Material
	{
		public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture( string name, Texture tex ) { textures[name] = tex; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}
}
