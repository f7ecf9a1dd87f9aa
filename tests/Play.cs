// Drives the game as the example does: from level 0, with the example's scenes and input lines, each
// run on its own saved-prefs file and a fixed random seed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

static class Play
{
	public static void Boot( int life = 0, int stage = 0, bool demo = false ) {
		PlayerPrefs.path							= Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".prefs" );
		if( life > 0 ) {
			PlayerPrefs.SetInt( "life", life );
		}
		if( stage > 0 ) {
			PlayerPrefs.SetInt( "stage", stage );
		}
		PlayerPrefs.Save();
		SwipeAndMatch.LevelTime						= 10f;
		UnityEngine.Random.InitState( 7 );
		Game.Start( demo );
	}

	public static void Stage( int life = 0, int stage = 0 ) {
		Boot( life, stage );
		Game.Do( "click BtnStart" );
	}

	/// <summary>
	/// The pieces of the board's most common kind.
	/// </summary>
	public static SAM_PlayingPiece[] Kind() {
		return SwipeAndMatch.PlayingPieces.Cast<SAM_PlayingPiece>().GroupBy( p => p.pieceScript.elementType ).OrderByDescending( g => g.Count() ).First().ToArray();
	}

	public static string Touch( IEnumerable<SAM_PlayingPiece> pieces ) {
		return "touch " + string.Join( " ", pieces.Select( At ) );
	}

	public static string At( SAM_PlayingPiece p ) {
		Vector3 s									= Camera.main.WorldToScreenPoint( p.Piece.transform.position );
		return Math.Round( s.x ) + "," + Math.Round( s.y );
	}

	public static string Label( string name ) {
		return Host.Live<UILabel>().Single( l => l.gameObject.name == name ).text;
	}

	public static string Saved() {
		return string.Join( " ", File.ReadAllLines( PlayerPrefs.path ).OrderBy( l => l ) );
	}

	public static string Logged( Action act ) {
		TextWriter was								= Console.Out;
		StringWriter log							= new StringWriter();
		Console.SetOut( log );
		try {
			act();
		}
		finally {
			Console.SetOut( was );
		}
		return log.ToString();
	}
}
