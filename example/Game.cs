// The engine's part of a run: starts at level 0, runs frames of 1/30 s, passes the typed touches, clicks
// and GUI presses, and prints the screen after each line.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game
{
	public const float						Step						= 1f / 30f;

	static void Main( string[] args ) {
		Start( args.Contains( "demo" ) );
		Console.Write( Screen() );
		string line;
		while( !Host.quit && ( line = Console.ReadLine() ) != null ) {
			Do( line );
			Console.Write( Screen() );
		}
	}

	public static void Start( bool demo ) {
		Host.Reset();
		Scenes.Register( demo );
		Application.LoadLevel( 0 );
		Settle();
	}

	/// <summary>
	/// One input line: touch x,y x,y ... | click NAME | press TEXT | wait SECONDS.
	/// </summary>
	public static void Do( string line ) {
		string[] words								= line.Trim().Split( ' ', 2 );
		string rest									= words.Length > 1 ? words[1] : "";
		switch( words[0] ) {
		case "touch":
			Vector2[] points						= rest.Split( ' ', StringSplitOptions.RemoveEmptyEntries ).Select( p => p.Split( ',' ) ).Select( p => new Vector2( float.Parse( p[0] ), float.Parse( p[1] ) ) ).ToArray();
			for( int i=0; i<points.Length; i++ ) {
				Input.touches						= new[] { new Touch { position = points[i], phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
				Host.Frame( Step );
			}
			Input.touches							= new[] { new Touch { position = points.LastOrDefault(), phase = TouchPhase.Ended } };
			Host.Frame( Step );
			Input.touches							= new Touch[0];
			break;
		case "click":
			Host.Live<Transform>().FirstOrDefault( t => t.gameObject.name == rest )?.gameObject.SendMessage( "OnClick" );
			break;
		case "press":
			GUI.pressed								= rest;
			break;
		case "wait":
			for( float t=0f; t<float.Parse( rest ) && !Host.quit; t+=Step ) {
				Host.Frame( Step );
			}
			break;
		default:
			Console.WriteLine( "? touch x,y x,y ... | click NAME | press TEXT | wait SECONDS" );
			return;
		}
		Settle();
	}

	/// <summary>
	/// Runs frames until no level is loading and no piece is moving, ten seconds at most.
	/// </summary>
	static void Settle() {
		for( int calm=0, i=0; calm<2 && i<300 && !Host.quit; i++ ) {
			bool moving								= Host.Frame( Step );
			foreach( SAM_PlayingPiece p in SwipeAndMatch.PlayingPieces ?? new SAM_PlayingPiece[0, 0] ) {
				moving								|= p != null && p.Piece != null && p.pieceScript.Moving;
			}
			calm									= moving ? 0 : calm + 1;
		}
	}

	/// <summary>
	/// The level, labels, life icons, state machine events and sounds since the last print, the GUI,
	/// and each tile's sprite at its screen point.
	/// </summary>
	public static string Screen() {
		StringBuilder s								= new StringBuilder( "== level " + Application.loadedLevel + "\n" );
		s.Append( string.Join( "   ", Host.Live<UILabel>().Select( l => l.gameObject.name + ": " + l.text ) ) );
		int lives									= Host.Live<Transform>().Count( t => t.gameObject.name.StartsWith( "life" ) );
		s.Append( Host.Live<Control_Main>().Count > 0 ? "\nlife icons: " + lives : "" );
		foreach( PlayMakerFSM fsm in Host.Live<PlayMakerFSM>().Where( f => f.events.Count > 0 ) ) {
			s.Append( "\nevents of " + fsm.gameObject.name + ": " + string.Join( ", ", fsm.events ) );
			fsm.events.Clear();
		}
		s.Append( Host.sounds.Count > 0 ? "\nsounds: " + string.Join( " ", Host.sounds ) : "" );
		Host.sounds.Clear();
		s.Append( GUI.lines.Count > 0 ? "\ngui:\n" + string.Join( "\n", GUI.lines ) : "" );
		if( Camera.main != null && SwipeAndMatch.PlayingPieces != null ) {
			s.Append( "\nboard (sprite x,y):" );
			for( int y=0; y<SwipeAndMatch.PlayingPieces.GetLength( 1 ); y++ ) {
				s.Append( "\n " );
				for( int x=0; x<SwipeAndMatch.PlayingPieces.GetLength( 0 ); x++ ) {
					SAM_PlayingPiece p				= SwipeAndMatch.PlayingPieces[x, y];
					Vector3 at						= p != null && p.Piece != null ? Camera.main.WorldToScreenPoint( p.Piece.transform.position ) : Vector3.zero;
					s.Append( p != null && p.Piece != null ? string.Format( " {0,7} {1,3},{2,-3}", p.Piece.GetComponentInChildren<UISprite>().spriteName, Math.Round( at.x ), Math.Round( at.y ) ) : "  -" );
				}
			}
		}
		// The pop-ups' own state graph would show the chain's total and then remove the pop-up.
		foreach( Control_PopScore pop in Host.Live<Control_PopScore>() ) {
			UnityEngine.Object.DestroyImmediate( pop.gameObject );
		}
		return s.Append( "\n" ).ToString();
	}
}
