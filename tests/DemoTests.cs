/*
 * Exercises the match board through its static members and on-screen lines. The tests cover the
 * demo's score, pieces-cleaned and time lines, the game-over screen with its three size buttons,
 * and the level timer both running and paused. They also cover the custom move hook and the logged
 * fallbacks when there is no board or a second one. Each test boots afresh through Play, so each
 * has its own prefs file and the same random seed. The tests run one at a time because they set
 * shared static values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DemoTests
{
	[Fact]
	public void DemoShowsScoreAndTimeThenGameOverAndPlaysAgainAtTheChosenSize() {
		Play.Boot( demo: true );
		Assert.Equal( "Points: 0", GUI.lines[0].Trim() );
		Assert.StartsWith( "Pieces cleaned: ", GUI.lines[1].Trim() );
		Assert.StartsWith( "Remaining Time (%): ", GUI.lines[3].Trim() );

		// Play.Boot sets LevelTime to 10, so 13 seconds of waiting runs the demo past its limit.
		Game.Do( "wait 13" );
		Assert.Equal( new[] { "GAME OVER", "[ PLAY AGAIN (8x8) ]", "[ PLAY AGAIN (5x5) ]", "[ PLAY AGAIN (8x5) ]" }, GUI.lines.Skip( 2 ).Select( l => l.Trim() ) );

		// The chosen size becomes the new board's dimensions: 8 columns by 5 rows.
		Game.Do( "press PLAY AGAIN (8x5)" );
		SAM_PlayingPiece[,] pieces					= SwipeAndMatch.PlayingPieces;
		Assert.Equal( new[] { 8, 5 }, new[] { pieces.GetLength( 0 ), pieces.GetLength( 1 ) } );
		// The larger board uses seven kinds, where the stage's 6 by 6 board uses five.
		Assert.Equal( 7, pieces.Cast<SAM_PlayingPiece>().Select( p => p.pieceScript.elementType ).Distinct().Count() );
		Assert.False( SwipeAndMatch.TimeOut );
		// A fresh timer must have more than four fifths of its time left.
		Assert.True( SwipeAndMatch.RemainingTimeScaled > 0.8f );
		Assert.Contains( "Remaining Time (%): ", GUI.lines[3] );

		int calls									= 0;
		// The hook replaces the advanced GUI update, and it runs once per frame, so two frames
		// give 2 calls.
		SwipeAndMatch.UpdateAdvancedGUIMethod		= () => calls++;
		Host.Frame( Game.Step );
		Host.Frame( Game.Step );
		Assert.Equal( 2, calls );
	}

	[Fact]
	public void LevelTimerRunsOutUnlessPausedAndThenIgnoresTouches() {
		Play.Stage();
		// The test relies on one second not using up this limit and two more seconds doing so.
		SwipeAndMatch.LevelTime						= 0.05f;
		int timedOut								= 0;
		SwipeAndMatch.TimedOutMethod				= () => timedOut++;
		float remaining								= SwipeAndMatch.RemainingTimeScaled;
		Game.Do( "wait 1" );
		Assert.True( SwipeAndMatch.RemainingTimeScaled < remaining );

		// At a time scale of 0 the elapsed game time stays frozen, so the level cannot time out
		// while paused.
		Time.timeScale								= 0f;
		float elapsed								= SwipeAndMatch.ElapsedGameTime;
		Game.Do( "wait 3" );
		Assert.Equal( elapsed, SwipeAndMatch.ElapsedGameTime );
		Assert.False( SwipeAndMatch.TimeOut );

		Time.timeScale								= 1f;
		Game.Do( "wait 2" );
		Assert.True( SwipeAndMatch.TimeOut );
		Assert.True( timedOut > 0 );
		// The sounds are cleared so that the check below sees only what the late touch plays.
		Host.sounds.Clear();
		Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) );
		Assert.Equal( 0, SwipeAndMatch.CurrentScore );
		Assert.Empty( Host.sounds );
	}

	[Fact]
	public void CustomRuleTakesTheReleasedChainOrLogsItsAbsence() {
		Play.Stage();
		int checks									= 0;
		// In Custom mode the released chain goes to the hook instead of being scored, so the score
		// stays 0.
		SwipeAndMatch.BehaviourToUse				= BehaviourType.Custom;
		SwipeAndMatch.CheckMoveMethod				= () => checks++;
		Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) );
		Assert.Equal( 1, checks );
		Assert.Equal( 0, SwipeAndMatch.CurrentScore );

		SwipeAndMatch.CheckMoveMethod				= null;
		Assert.Contains( "Missing Check Move behaviour!", Play.Logged( () => Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) ) ) );
	}

	[Fact]
	public void WithoutABoardTheStaticsLogAndFallBackAndASecondBoardRemovesItself() {
		Play.Boot();
		// At boot only the title is loaded and no board exists yet, so the static falls back to
		// NaN and logs.
		string log									= Play.Logged( () => Assert.True( float.IsNaN( SwipeAndMatch.RemainingTimeScaled ) ) );
		Assert.Contains( "The Swipe And Match script is not in the scene!", log );

		Game.Do( "click BtnStart" );
		SwipeAndMatch second						= null;
		log											= Play.Logged( () => second = new GameObject( "second" ).AddComponent<SwipeAndMatch>() );
		Assert.Contains( "Only one instance of SwipeAndMatch is allowed!", log );
		// Unity's bool conversion is false for a destroyed object, so the second board has removed
		// itself.
		Assert.False( second );
	}
}
