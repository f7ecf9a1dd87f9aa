// Stand-in for the Unity engine's objects, which can't run here: game objects, components and their
// life cycle as Unity calls it, levels and frames. Only what the game's scripts and the host call. The
// host (example/, tests/) drives it through Host: it registers a builder a level and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string						name;
		internal bool						destroyed;

		//---------------------------------------------------------------
		// A destroyed object tests false and equals null, as in Unity.
		//---------------------------------------------------------------
		public static implicit operator bool( Object o ) {
			return !ReferenceEquals( o, null ) && !o.destroyed;
		}

		public static bool operator ==( Object a, Object b ) {
			if( !a || !b ) {
				return !a && !b;
			}
			return ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b ) {
			return !( a == b );
		}

		public override bool Equals( object o ) {
			return base.Equals( o );
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		//---------------------------------------------------------------
		// Copies a game object with its children and components; references inside the copy point
		// into the copy.
		//---------------------------------------------------------------
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) {
			Dictionary<Object, Object> map		= new Dictionary<Object, Object>();
			// Only a game object can be copied here, and the rotation is ignored; Unity also
			// copies a component passed in, and sets the copy's rotation.
			GameObject copy						= ( (GameObject)original ).Clone( map );
			const BindingFlags fields			= BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

			foreach( Object o in map.Values ) {
				for( Type t = o.GetType(); o is Component && t != typeof( Object ); t = t.BaseType ) {
					foreach( FieldInfo f in t.GetFields( fields ) ) {
						if( f.GetValue( o ) is Object v && map.TryGetValue( v, out Object w ) ) {
							f.SetValue( o, w );
						}
					}
				}
			}
			copy.name							= original.name + "(Clone)";
			copy.transform.position				= position;
			if( copy.Live ) {
				copy.Walk( true );
			}
			return copy;
		}

		public static void DestroyImmediate( Object o ) {
			if( o is GameObject go ) {
				go.Destroy();
			}
			else if( o is Component c ) {
				c.Remove();
			}
		}

		public static void DontDestroyOnLoad( Object o ) {
			Transform t							= o is Component c ? c.transform : ( (GameObject)o ).transform;
			while( t.parent != null ) {
				t								= t.parent;
			}
			// Marks the root of the object's hierarchy as kept, unlike Unity, which only accepts
			// root objects.
			t.gameObject.keep					= true;
		}
	}

	public class GameObject : Object
	{
		public string						tag							= "Untagged";
		public int							layer;
		public Transform					transform;
		internal bool						prefab;
		internal bool						keep;
		internal List<Component>			components					= new List<Component>();
		bool								active						= true;

		public GameObject( string name ) {
			this.name							= name;
			transform							= new Transform();
			transform.gameObject				= this;
			components.Add( transform );
			Host.objects.Add( this );
		}

		/// <summary>
		/// A template outside the scene, as a prefab is: no callbacks, no ray hits, kept across loads.
		/// </summary>
		public static GameObject Prefab( string name ) {
			GameObject go						= new GameObject( name );
			go.MakePrefab();
			return go;
		}

		public bool activeInHierarchy {
			get { return active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		internal bool Live {
			get { return !prefab && !destroyed && activeInHierarchy; }
		}

		//---------------------------------------------------------------
		public T AddComponent<T>() where T : Component, new() {
			T c									= new T();
			c.gameObject						= this;
			components.Add( c );
			if( Live ) {
				c.Enable();
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach( Component c in components ) {
				if( c is T t && !c.destroyed ) {
					return t;
				}
			}
			return default( T );
		}

		public T GetComponentInChildren<T>() {
			T found								= GetComponent<T>();
			for( int i=0; found == null && i<transform.children.Count; i++ ) {
				found							= transform.children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public bool CompareTag( string value ) {
			return tag == value;
		}

		public void SetActive( bool value ) {
			bool was							= Live;
			active								= value;
			if( Live != was ) {
				Walk( value );
			}
		}

		/// <summary>
		/// Calls the named method, private ones too, on every component that has it.
		/// </summary>
		public void SendMessage( string methodName, object value = null ) {
			foreach( Component c in components.ToArray() ) {
				c.Call( methodName, value );
			}
		}

		//---------------------------------------------------------------
		internal void Walk( bool on ) {
			foreach( Component c in components.ToArray() ) {
				if( on ) {
					c.Enable();
				}
				else {
					c.Disable();
				}
			}
			foreach( Transform t in transform.children.ToArray() ) {
				if( t.gameObject.active ) {
					t.gameObject.Walk( on );
				}
			}
		}

		internal void MakePrefab() {
			prefab								= true;
			Host.objects.Remove( this );
			foreach( Transform t in transform.children ) {
				t.gameObject.MakePrefab();
			}
		}

		internal void Destroy() {
			if( destroyed ) {
				return;
			}
			foreach( Transform t in transform.children.ToArray() ) {
				t.gameObject.Destroy();
			}
			foreach( Component c in components.ToArray() ) {
				c.Remove();
			}
			destroyed							= true;
			transform.parent					= null;
			Host.objects.Remove( this );
		}

		internal GameObject Clone( Dictionary<Object, Object> map ) {
			GameObject copy						= new GameObject( name );
			copy.tag							= tag;
			copy.layer							= layer;
			copy.active							= active;
			copy.transform.position				= transform.position;
			copy.transform.localScale			= transform.localScale;
			map[this]							= copy;
			map[transform]						= copy.transform;
			foreach( Component c in components ) {
				if( !( c is Transform ) ) {
					Component k					= c.Copy();
					k.gameObject				= copy;
					copy.components.Add( k );
					map[c]						= k;
				}
			}
			foreach( Transform t in transform.children ) {
				t.gameObject.Clone( map ).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject					gameObject;
		internal bool						started;
		bool								awake;
		bool								enabled;

		static Dictionary<(Type, string), MethodInfo> methods	= new Dictionary<(Type, string), MethodInfo>();

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return gameObject.GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		//---------------------------------------------------------------
		internal void Enable() {
			if( !awake ) {
				awake							= true;
				Call( "Awake" );
			}
			if( !destroyed && !enabled ) {
				enabled							= true;
				Call( "OnEnable" );
			}
		}

		internal void Disable() {
			if( enabled ) {
				enabled							= false;
				Call( "OnDisable" );
			}
		}

		internal void Remove() {
			Disable();
			destroyed							= true;
			gameObject.components.Remove( this );
		}

		internal Component Copy() {
			Component k							= (Component)MemberwiseClone();
			k.awake								= false;
			k.enabled							= false;
			k.started							= false;
			return k;
		}

		internal void Call( string method, object value = null ) {
			if( destroyed ) {
				return;
			}
			if( !methods.TryGetValue( ( GetType(), method ), out MethodInfo m ) ) {
				for( Type t = GetType(); m == null && t != typeof( Component ); t = t.BaseType ) {
					m							= t.GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				}
				methods[( GetType(), method )]	= m;
			}
			try {
				// A component without the method is skipped silently, whereas Unity's SendMessage
				// with no options logs an error when no component receives it.
				m?.Invoke( this, m.GetParameters().Length == 0 ? null : new object[] { value } );
			}
			catch( TargetInvocationException e ) {
				ExceptionDispatchInfo.Capture( e.InnerException ).Throw();
			}
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain world point: moving a parent leaves its children where they are, unlike Unity,
		/// where children move with their parent.
		/// </summary>
		public Vector3						position;
		public Vector3						localScale					= Vector3.one;
		internal List<Transform>			children					= new List<Transform>();
		Transform							parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove( this );
				parentTransform					= value;
				value?.children.Add( this );
				if( value != null && value.gameObject.prefab ) {
					gameObject.MakePrefab();
				}
			}
		}
	}

	public static class Application
	{
		public static int					loadedLevel					= -1;
		internal static int					pending						= -1;

		public static void LoadLevel( int level ) {
			pending								= level;
		}

		public static void LoadLevelAsync( int level ) {
			pending								= level;
		}

		public static void Quit() {
			Host.quit							= true;
		}
	}

	/// <summary>
	/// The host's part: the level builders, frames, and what it reads back.
	/// </summary>
	public static class Host
	{
		public static readonly Dictionary<int, Action> levels	= new Dictionary<int, Action>();
		public static readonly List<string>	sounds						= new List<string>();
		public static bool					quit;
		internal static List<GameObject>	objects						= new List<GameObject>();

		/// <summary>
		/// The components of type T on active scene objects, in the order the objects were made.
		/// </summary>
		public static List<T> Live<T>() {
			List<T> found						= new List<T>();
			foreach( GameObject go in objects ) {
				foreach( Component c in go.components ) {
					if( c is T t && go.Live ) {
						found.Add( t );
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Runs one frame of the given length: Start where due, Update, OnGUI, then any level load.
		/// Returns whether a level was loaded.
		/// </summary>
		public static bool Frame( float seconds ) {
			Time.deltaTime						= seconds * Time.timeScale;
			foreach( Component c in Live<Component>() ) {
				if( !c.started && c.gameObject.Live ) {
					c.started					= true;
					c.Call( "Start" );
				}
			}
			Each( "Update" );
			GUI.lines.Clear();
			GUI.depth							= 0;
			Each( "OnGUI" );
			if( Application.pending < 0 ) {
				return false;
			}
			int level							= Application.pending;
			Application.pending					= -1;
			foreach( GameObject go in objects.ToArray() ) {
				if( go.transform.parent == null && !go.keep ) {
					go.Destroy();
				}
			}
			Application.loadedLevel				= level;
			levels[level]();
			return true;
		}

		/// <summary>
		/// Ends every object, kept ones too, and clears what the host set, for a new run.
		/// </summary>
		public static void Reset() {
			foreach( GameObject go in objects.ToArray() ) {
				go.Destroy();
			}
			Application.pending					= -1;
			Time.timeScale						= 1f;
			Input.touches						= new Touch[0];
			GUI.pressed							= null;
			sounds.Clear();
			quit								= false;
		}

		static void Each( string method ) {
			foreach( Component c in Live<Component>() ) {
				if( c.started && c.gameObject.Live ) {
					c.Call( method );
				}
			}
		}
	}
}
