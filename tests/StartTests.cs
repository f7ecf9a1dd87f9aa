using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootSavesFirstLaunchDefaultsKeepsSavedOnesAndLoadsTheTitle() {
		Play.Boot();
		// The first boot saves the defaults of 3 lives and stage 1.
		Assert.Equal( "life=3 stage=1", Play.Saved() );
		Assert.Equal( 1, Application.loadedLevel );
		Assert.True( AudioManager.Instance() );
		Assert.True( EffectManager.Instance() );
		Assert.True( GlobalManager.Instance() );

		Play.Boot( life: 2, stage: 4 );
		// Values that are already saved survive a boot unchanged.
		Assert.Equal( "life=2 stage=4", Play.Saved() );
	}

	[Fact]
	public void StartButtonLeadsFromTheTitleToTheStage() {
		Play.Boot();
		Game.Do( "click BtnStart" );
		// Start moves from level 1 to level 2 and creates exactly one board.
		Assert.Equal( 2, Application.loadedLevel );
		Assert.True( GlobalManager.Instance() );
		Assert.Single( Host.Live<SwipeAndMatch>() );
	}

	[Fact]
	public void StageShowsTheSavedStageAndOneIconPerLife() {
		Play.Stage( life: 2, stage: 3 );
		// Stage three shows a target of 7000 and 30 moves on both label pairs.
		Assert.Equal( new[] { "7000", "7000", "30", "30" }, new[] { "target1", "target2", "moves1", "moves2" }.Select( Play.Label ) );
		Assert.Equal( 2, Host.Live<Transform>().Count( t => t.gameObject.name.StartsWith( "life" ) ) );
		// With lives left, setup sends only its finished event.
		Assert.Equal( new[] { "setupFinished" }, Host.Live<PlayMakerFSM>().Single().events );

		Play.Boot();
		// Lives are zeroed after boot, so the stage sends the out-of-lives event and shows no life
		// icons.
		PlayerPrefs.SetInt( "life", 0 );
		Game.Do( "click BtnStart" );
		Assert.Equal( new[] { "gotoFailed2" }, Host.Live<PlayMakerFSM>().Single().events );
		Assert.DoesNotContain( Host.Live<Transform>(), t => t.gameObject.name.StartsWith( "life" ) );
	}

	[Fact]
	public void BoardFillsSixBySixWithFiveKindsSettledInTheirCells() {
		Play.Stage();
		SAM_PlayingPiece[,] pieces					= SwipeAndMatch.PlayingPieces;
		Assert.Equal( new[] { 6, 6 }, new[] { pieces.GetLength( 0 ), pieces.GetLength( 1 ) } );
		Assert.Equal( 5, pieces.Cast<SAM_PlayingPiece>().Select( p => p.pieceScript.elementType ).Distinct().Count() );
		for( int x=0; x<6; x++ ) {
			for( int y=0; y<6; y++ ) {
				SAM_GameElement e					= pieces[x, y].pieceScript;
				Assert.False( e.Moving );
				// The cast to Vector2 drops z, so each piece must rest at its cell's grid point
				// with no move in progress.
				Assert.Equal( SAM_GridPositions.GetVector( x, y ), (Vector2)e.transform.position );
				// Every sprite shows its normal material, so no piece starts out highlighted.
				Assert.Equal( e.data.NormalMaterial, e.gameObject.GetComponentInChildren<UISprite>().spriteName );
			}
		}
		// Mapping positions back to cells must return real grid points; cell (2,3) is one example.
		HashSet<GridPoint> cells					= new HashSet<GridPoint>( pieces.Cast<SAM_PlayingPiece>().Select( p => SAM_GridPositions.GetGridPosition( p.Piece.transform.position ) ) );
		Assert.Contains( new GridPoint { x = 2, y = 3 }, cells );
	}

	[Fact]
	public void ChainOfThreeIsClearedScoredShownAndRefilled() {
		Play.Stage();
		SAM_PlayingPiece[] kind						= Play.Kind();
		// This assumes all pieces of a kind share one value, so three of them score three times
		// that value.
		int points									= kind[0].Value * 3;
		Game.Do( Play.Touch( kind.Take( 3 ) ) );
		Assert.Equal( points, SwipeAndMatch.CurrentScore );
		Assert.Equal( 3, SwipeAndMatch.TotalDestroyedPieces );
		Assert.Equal( points.ToString(), Host.Live<Control_PopScore>().Single().label_score.text );
		Assert.All( SwipeAndMatch.PlayingPieces.Cast<SAM_PlayingPiece>(), p => Assert.False( p.pieceScript.Moving ) );
		// The refill restores all 36 pieces.
		Assert.Equal( 36, Host.Live<SAM_GameElement>().Count );

		// A second finger, the first one lifted, is followed by its id.
		kind										= Play.Kind();
		points										+= kind[0].Value * 3;
		for( int i=0; i<4; i++ ) {
			// Frame 0 begins on the first piece, frames 1 and 2 move to the second and third
			// pieces, and frame 3 ends on the third.
			TouchPhase phase						= i == 0 ? TouchPhase.Began : i < 3 ? TouchPhase.Moved : TouchPhase.Ended;
			Input.touches							= new[] { new Touch { fingerId = 1, position = Camera.main.WorldToScreenPoint( kind[Math.Min( i, 2 )].Piece.transform.position ), phase = phase } };
			Host.Frame( Game.Step );
		}
		// The touches are cleared so later frames see no finger.
		Input.touches								= new Touch[0];
		Assert.Equal( points, SwipeAndMatch.CurrentScore );
	}

	[Fact]
	public void TwoTilesOrAChainBrokenByAnotherKindClearNothing() {
		Play.Stage();
		SAM_PlayingPiece[] before					= SwipeAndMatch.PlayingPieces.Cast<SAM_PlayingPiece>().ToArray();
		SAM_PlayingPiece[] kind						= Play.Kind();
		SAM_PlayingPiece other						= before.First( p => p.pieceScript.elementType != kind[0].pieceScript.elementType );
		Game.Do( Play.Touch( kind.Take( 2 ) ) );
		// The piece of another kind sits between the second and third pieces of the chain, so the
		// chain is broken.
		Game.Do( Play.Touch( new[] { kind[0], kind[1], other, kind[2] } ) );
		Assert.Equal( 0, SwipeAndMatch.CurrentScore );
		// The same piece objects stay in the same cells, so nothing was cleared or refilled.
		Assert.Equal( before, SwipeAndMatch.PlayingPieces.Cast<SAM_PlayingPiece>() );
		// Each piece's highlight is reset to its normal material after the touch is released.
		Assert.All( before, p => Assert.Equal( p.pieceScript.data.NormalMaterial, p.Piece.GetComponentInChildren<UISprite>().spriteName ) );
	}
}
