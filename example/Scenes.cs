// The game's levels, built in code with the inspector values the scripts need: Unity would load these
// from its scene and prefab files. Level 0 boots, 1 is the title, 2 the stage; the demo replaces them.
using System.Linq;
using UnityEngine;

/// <summary>
/// Register fills Host.levels, which Host.Frame calls by index once Application.LoadLevel has set a
/// pending level, after it has destroyed every root object that is not kept.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Board gives kind i the Points 25 * (i + 1), so red gets 25, yellow 75 and white 175, and
	/// gives it the upper-case name, such as RED, as its selected material.
	/// </summary>
	static readonly string[]				kinds						= { "red", "orange", "yellow", "green", "blue", "purple", "white" };

	//---------------------------------------------------------------
	public static void Register( bool demo ) {
		// Cleared first so that a demo run keeps no title or stage builder from an earlier
		// Register: in the demo only level 0 has a builder.
		Host.levels.Clear();
		if( demo ) {
			Host.levels[0]							= Demo;
			return;
		}
		Host.levels[0]								= Boot;
		Host.levels[1]								= Title;
		Host.levels[2]								= Stage;
	}

	//---------------------------------------------------------------
	static void Boot() {
		GameObject managers							= new GameObject( "Managers" );
		managers.AddComponent<AudioManager>();
		managers.AddComponent<GlobalManager>();
		EffectManager effects						= managers.AddComponent<EffectManager>();
		// The effect templates are prefabs, so they are out of Host.objects and outlive later
		// level loads, ready for EffectManager to copy.
		effects.oExplosionEffect1					= GameObject.Prefab( "explosion1" );
		effects.oExplosionEffect2					= GameObject.Prefab( "explosion2" );
		effects.oEndEffect1							= GameObject.Prefab( "end1" );
	}

	static void Title() {
		MainCamera();
		GameObject title							= new GameObject( "Title" );
		// PlayMakerFSM goes before TitleGraph, whose Update reads it; the order of AddComponent is
		// also the order in which Start and Update reach the components of one object.
		title.AddComponent<PlayMakerFSM>();
		title.AddComponent<Control_Start>();
		title.AddComponent<TitleGraph>();
		new GameObject( "BtnStart" ).AddComponent<Control_BtnStart>().startcontrolobj	= title;
	}

	static void Stage() {
		MainCamera();
		GameObject main								= new GameObject( "Main" );
		main.AddComponent<PlayMakerFSM>();
		Control_Main control						= main.AddComponent<Control_Main>();
		control.label_target1						= Label( "target1" );
		control.label_target2						= Label( "target2" );
		control.label_moves1						= Label( "moves1" );
		control.label_moves2						= Label( "moves2" );
		control.label_score							= Label( "score" );
		// One object per slot, named life1, life2 and so on; Game.Screen counts the live objects
		// whose names start with life.
		for( int i=0; i<control.arrLifeSprite.Length; i++ ) {
			control.arrLifeSprite[i]				= new GameObject( "life" + ( i + 1 ) );
		}
		Board();
		new GameObject( "BtnNext" ).AddComponent<Control_BtnNext>();
		new GameObject( "BtnRetry" ).AddComponent<Control_BtnRetry>();
		new GameObject( "BtnQuit" ).AddComponent<Control_BtnQuit>();
	}

	static void Demo() {
		MainCamera();
		new GameObject( "Audio" ).AddComponent<AudioManager>();
		Board();
		new GameObject( "Demo" ).AddComponent<SAM_DemoGameManager>();
	}

	//---------------------------------------------------------------
	/// <summary>
	/// The board with its tile and pop-up prefabs and seven kinds whose Points differ.
	/// </summary>
	static void Board() {
		GameObject tile								= GameObject.Prefab( "tile" );
		tile.tag									= "tile";
		tile.AddComponent<SAM_GameElement>();
		tile.AddComponent<BoxCollider>();
		// Child sets its parent to a prefab's transform, which makes the child a prefab too, so it
		// also leaves Host.objects.
		Child( tile, "sprite" ).AddComponent<UISprite>();

		GameObject popscore							= GameObject.Prefab( "popscore" );
		popscore.AddComponent<PlayMakerFSM>();
		popscore.AddComponent<Control_PopScore>().label_score	= Child( popscore, "popscore" ).AddComponent<UILabel>();

		// On a live object, AddComponent runs Awake and OnEnable at once, before the fields below
		// are set; they are in place by Start, which Host.Frame calls in the next frame.
		SwipeAndMatch board							= new GameObject( "SwipeAndMatch" ).AddComponent<SwipeAndMatch>();
		board.elementPrefab							= tile;
		board.elementParent							= new GameObject( "Board" );
		board.popscorePrefab						= popscore;
		board.elementData							= kinds.Select( ( k, i ) => new ElementData { NormalMaterial = k, SelectedMaterial = k.ToUpper(), Points = 25 * ( i + 1 ) } ).ToArray();
	}

	static void MainCamera() {
		// The MainCamera tag is what Camera.main looks for; at x 0, y 0 with the default size of
		// 5, the world origin falls on screen point 160,240.
		GameObject camera							= new GameObject( "Main Camera" );
		camera.tag									= "MainCamera";
		camera.transform.position					= new Vector3( 0f, 0f, -10f );
		camera.AddComponent<Camera>().orthographic	= true;
	}

	static UILabel Label( string name ) {
		return new GameObject( name ).AddComponent<UILabel>();
	}

	static GameObject Child( GameObject parent, string name ) {
		GameObject child							= new GameObject( name );
		child.transform.parent						= parent.transform;
		return child;
	}
}

/// <summary>
/// Stands in for the title scene's state graph: once its state machine has been sent gotoNextDialog,
/// it sends the message method_gotoMain to Control_Start.
/// </summary>
public class TitleGraph : MonoBehaviour
{
	/// <summary>
	/// Set once so that method_gotoMain is sent a single time, since the event stays in the list
	/// until Game.Screen clears it.
	/// </summary>
	bool									done;

	void Update() {
		if( !done && GetComponent<PlayMakerFSM>().events.Contains( "gotoNextDialog" ) ) {
			done									= true;
			gameObject.SendMessage( "method_gotoMain" );
		}
	}
}
