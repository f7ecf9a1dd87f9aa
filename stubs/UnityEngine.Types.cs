// Stand-in for the Unity engine's services, which can't run here: vectors, an orthographic camera,
// box colliders and ray casts, touches, time, sound, resources, saved ints, layers, the immediate-mode
// GUI and the log. Only what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float						x;
		public float						y;

		public Vector2( float x, float y ) {
			this.x								= x;
			this.y								= y;
		}

		public static float Distance( Vector2 a, Vector2 b ) {
			return (float)Math.Sqrt( ( a.x - b.x ) * ( a.x - b.x ) + ( a.y - b.y ) * ( a.y - b.y ) );
		}
	}

	public struct Vector3
	{
		public float						x;
		public float						y;
		public float						z;

		public Vector3( float x, float y, float z ) {
			this.x								= x;
			this.y								= y;
			this.z								= z;
		}

		public static Vector3 zero {
			get { return new Vector3( 0f, 0f, 0f ); }
		}

		public static Vector3 one {
			get { return new Vector3( 1f, 1f, 1f ); }
		}

		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
		}

		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) {
			return new Vector3( a.x + ( b.x - a.x ) * t, a.y + ( b.y - a.y ) * t, a.z + ( b.z - a.z ) * t );
		}

		public static implicit operator Vector3( Vector2 v ) {
			return new Vector3( v.x, v.y, 0f );
		}

		public static implicit operator Vector2( Vector3 v ) {
			return new Vector2( v.x, v.y );
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Bounds
	{
		public Vector3						center;
		public Vector3						size;

		public Bounds( Vector3 center, Vector3 size ) {
			this.center							= center;
			this.size							= size;
		}
	}

	public static class Mathf
	{
		public static float Abs( float f ) {
			return Math.Abs( f );
		}

		public static int Max( int a, int b ) {
			return Math.Max( a, b );
		}

		public static int Min( int a, int b ) {
			return Math.Min( a, b );
		}
	}

	public static class Random
	{
		static System.Random				random						= new System.Random();

		public static void InitState( int seed ) {
			random								= new System.Random( seed );
		}

		public static int Range( int min, int max ) {
			return random.Next( min, max );
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public static class Debug
	{
		public static void LogError( object message ) {
			Console.WriteLine( "Error: " + message );
		}
	}

	//---------------------------------------------------------------
	// SCREEN, CAMERA AND RAYS
	//---------------------------------------------------------------
	public static class Screen
	{
		public static int					width						= 320;
		public static int					height						= 480;
	}

	/// <summary>
	/// Orthographic only, looking along +z: one screen pixel is 2*orthographicSize/Screen.height
	/// world units, and the screen's centre is the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public bool							orthographic;
		public float						orthographicSize			= 5f;

		public static Camera main {
			get { return Host.Live<Camera>().FirstOrDefault( c => c.gameObject.CompareTag( "MainCamera" ) ); }
		}

		public static Camera mainCamera {
			get { return main; }
		}

		public Vector3 ScreenToWorldPoint( Vector3 p ) {
			float unit							= 2f * orthographicSize / Screen.height;
			Vector3 c							= transform.position;
			return new Vector3( c.x + ( p.x - Screen.width / 2f ) * unit, c.y + ( p.y - Screen.height / 2f ) * unit, c.z + p.z );
		}

		public Vector3 WorldToScreenPoint( Vector3 w ) {
			float unit							= 2f * orthographicSize / Screen.height;
			Vector3 c							= transform.position;
			return new Vector3( ( w.x - c.x ) / unit + Screen.width / 2f, ( w.y - c.y ) / unit + Screen.height / 2f, w.z - c.z );
		}

		public Ray ScreenPointToRay( Vector3 p ) {
			return new Ray( ScreenToWorldPoint( new Vector3( p.x, p.y, 0f ) ), new Vector3( 0f, 0f, 1f ) );
		}
	}

	public struct Ray
	{
		public Vector3						origin;
		public Vector3						direction;

		public Ray( Vector3 origin, Vector3 direction ) {
			this.origin							= origin;
			this.direction						= direction;
		}
	}

	public struct RaycastHit
	{
		public Collider						collider;
		public float						distance;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3						center;
		public Vector3						size						= Vector3.one;

		/// <summary>
		/// The distance along the ray to the box, scaled with its transform, or -1 for a miss.
		/// </summary>
		internal float Hit( Ray r ) {
			Vector3 s							= transform.localScale;
			Vector3 o							= transform.position;
			float near							= 0f;
			float far							= float.MaxValue;
			for( int i=0; i<3; i++ ) {
				float half						= Math.Abs( size[i] * s[i] ) / 2f;
				float mid						= o[i] + center[i] * s[i];
				if( r.direction[i] == 0f ) {
					if( Math.Abs( r.origin[i] - mid ) > half ) {
						return -1f;
					}
					continue;
				}
				float a							= ( mid - half - r.origin[i] ) / r.direction[i];
				float b							= ( mid + half - r.origin[i] ) / r.direction[i];
				near							= Math.Max( near, Math.Min( a, b ) );
				far								= Math.Min( far, Math.Max( a, b ) );
			}
			return near <= far ? near : -1f;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest active box collider under the ray within maxDistance.
		/// </summary>
		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance ) {
			hitInfo								= new RaycastHit();
			foreach( BoxCollider c in Host.Live<BoxCollider>() ) {
				float d							= c.Hit( ray );
				if( d >= 0f && d <= maxDistance && ( hitInfo.collider == null || d < hitInfo.distance ) ) {
					hitInfo.collider			= c;
					hitInfo.distance			= d;
				}
			}
			return hitInfo.collider != null;
		}
	}

	//---------------------------------------------------------------
	// INPUT AND TIME
	//---------------------------------------------------------------
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int							fingerId;
		public Vector2						position;
		public TouchPhase					phase;
	}

	public static class Input
	{
		/// <summary>
		/// Set by the host before each frame.
		/// </summary>
		public static Touch[]				touches						= new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}
	}

	public static class Time
	{
		public static float					deltaTime;
		public static float					timeScale					= 1f;
	}

	//---------------------------------------------------------------
	// SOUND AND RESOURCES
	//---------------------------------------------------------------
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The console stands in for the speaker: each clip played is added to Host.sounds.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip					clip;
		public AudioRolloffMode				rolloffMode;
		public bool							loop;
		public float						volume						= 1f;
		public float						pitch						= 1f;
		public bool							isPlaying;

		public void Play() {
			if( clip ) {
				isPlaying						= true;
				Host.sounds.Add( clip.name );
			}
		}

		public void Stop() {
			isPlaying							= false;
		}

		public void PlayOneShot( AudioClip c ) {
			Host.sounds.Add( c.name );
		}
	}

	/// <summary>
	/// Finds files under Resources/ beside the program; every resource here is a sound clip.
	/// </summary>
	public static class Resources
	{
		public static Object Load( string path ) {
			string dir							= Path.Combine( AppContext.BaseDirectory, "Resources", Path.GetDirectoryName( path ) );
			if( !Directory.Exists( dir ) || Directory.GetFiles( dir, Path.GetFileName( path ) + ".*" ).Length == 0 ) {
				return null;
			}
			return new AudioClip { name = Path.GetFileName( path ) };
		}
	}

	//---------------------------------------------------------------
	// SETTINGS
	//---------------------------------------------------------------
	/// <summary>
	/// Saved ints, one "key=value" line each in a file that the next launch reads.
	/// </summary>
	public static class PlayerPrefs
	{
		static string						file						= Path.Combine( AppContext.BaseDirectory, "PlayerPrefs.txt" );
		static Dictionary<string, int>		values;

		/// <summary>
		/// The host may point it at another file; the values are read from it anew.
		/// </summary>
		public static string path {
			get { return file; }
			set {
				file							= value;
				values							= null;
			}
		}

		static Dictionary<string, int> Values {
			get {
				if( values == null ) {
					values						= new Dictionary<string, int>();
					foreach( string line in File.Exists( file ) ? File.ReadAllLines( file ) : new string[0] ) {
						string[] pair			= line.Split( '=' );
						values[pair[0]]			= int.Parse( pair[1] );
					}
				}
				return values;
			}
		}

		public static int GetInt( string key ) {
			return Values.TryGetValue( key, out int v ) ? v : 0;
		}

		public static void SetInt( string key, int value ) {
			Values[key]							= value;
		}

		public static void Save() {
			File.WriteAllLines( file, Values.Select( v => v.Key + "=" + v.Value ) );
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// The layer's index in ProjectSettings/TagManager.asset beside the program, or -1.
		/// </summary>
		public static int NameToLayer( string layerName ) {
			string[] lines						= File.ReadAllLines( Path.Combine( AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset" ) );
			int start							= Array.FindIndex( lines, l => l.Trim() == "layers:" ) + 1;
			for( int i=start; start > 0 && i<lines.Length && lines[i].TrimStart().StartsWith( "-" ); i++ ) {
				if( lines[i].Trim().Substring( 1 ).Trim() == layerName ) {
					return i - start;
				}
			}
			return -1;
		}
	}

	public static class GL
	{
		public static void InvalidateState() {
		}
	}

	//---------------------------------------------------------------
	// IMMEDIATE-MODE GUI: drawn as lines of text
	//---------------------------------------------------------------
	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public static GUISkin				skin;
		/// <summary>
		/// The lines drawn in the last frame, for the host to print.
		/// </summary>
		public static readonly List<string>	lines						= new List<string>();
		/// <summary>
		/// The label of the button that the host pressed, until a Button of that label is drawn.
		/// </summary>
		public static string				pressed;
		internal static int					depth;
	}

	public static class GUILayout
	{
		public static void BeginVertical() {
			GUI.depth++;
		}

		/// <summary>
		/// Closes whichever group is open.
		/// </summary>
		public static void EndHorizontal() {
			GUI.depth--;
		}

		public static void Label( string text ) {
			Add( text );
		}

		public static float HorizontalSlider( float value, float leftValue, float rightValue ) {
			int filled							= (int)Math.Round( Math.Clamp( ( value - leftValue ) / ( rightValue - leftValue ), 0f, 1f ) * 20 );
			Add( "[" + new string( '#', filled ) + new string( '-', 20 - filled ) + "]" );
			return value;
		}

		public static bool Button( string text ) {
			Add( "[ " + text + " ]" );
			if( GUI.pressed != text ) {
				return false;
			}
			GUI.pressed							= null;
			return true;
		}

		static void Add( string text ) {
			GUI.lines.Add( new string( ' ', 2 * Math.Max( 0, GUI.depth ) ) + text );
		}
	}
}
