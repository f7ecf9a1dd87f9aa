/*
 * Checks how a stage ends and what its end buttons do. Each released chain uses one move and
 * refreshes the move and score labels. On the last move, the main state machine gets a win or fail
 * event that depends on the stage target. A failure saves one life fewer, and with no lives left
 * it also saves stage one. Next, Retry and Quit move on, reload or exit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	static PlayMakerFSM MainFsm() {
		// The events list of this state machine records the events sent to it, and the last entry
		// is the latest.
		return Host.Live<Control_Main>().Single().GetComponent<PlayMakerFSM>();
	}

	static int Icons() {
		return Host.Live<Transform>().Count( t => t.gameObject.name.StartsWith( "life" ) );
	}

	[Fact]
	public void TenChainsUseStageOnesMovesAndEndItAsTheScoreSays() {
		Play.Stage();
		// Stage one starts with 10 moves, so the label counts down 9, 8 … 0 over the ten chains.
		for( int move=9; move>=0; move-- ) {
			Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) );
			Assert.Equal( move.ToString(), Play.Label( "moves2" ) );
			Assert.Equal( SwipeAndMatch.CurrentScore.ToString(), Play.Label( "score" ) );
		}
		// Stage one's target is 3000.
		Assert.Equal( SwipeAndMatch.CurrentScore >= 3000 ? "gotoWin" : "gotoFailed", MainFsm().events.Last() );
	}

	[Fact]
	public void LastMoveWinsAtTheTargetElseCostsASavedLife() {
		Play.Stage( stage: 2 );
		SAM_PlayingPiece[] kind						= Play.Kind();
		GlobalManager.Instance().nMoves				= 1;
		// The score starts exactly three piece values short of stage two's 5000, so the chain
		// lands on the target and wins.
		SwipeAndMatch.CurrentScore					= 5000 - 3 * kind[0].Value;
		Game.Do( Play.Touch( kind.Take( 3 ) ) );
		Assert.Equal( "gotoWin", MainFsm().events.Last() );
		// A win leaves the stage value at 2.
		Assert.Equal( 2, MainFsm().FsmVariables.GetFsmInt( "stageValue" ).Value );

		Play.Stage( stage: 2 );
		GlobalManager.Instance().nMoves				= 1;
		Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) );
		Assert.Equal( "gotoFailed", MainFsm().events.Last() );
		// Starting from the default 3 lives, a failure saves 2 lives and keeps stage 2.
		Assert.Equal( "life=2 stage=2", Play.Saved() );
		Assert.Equal( 2, Icons() );

		Play.Stage( life: 1 );
		GlobalManager.Instance().nMoves				= 1;
		Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) );
		// Losing the only life raises a separate event and resets the saved stage to 1.
		Assert.Equal( "gotoFailed2", MainFsm().events.Last() );
		Assert.Equal( "life=0 stage=1", Play.Saved() );
		Assert.Equal( 0, Icons() );
	}

	[Fact]
	public void NextSavesTheFollowingStageWrappingFiveToOne() {
		Play.Stage();
		Game.Do( "click BtnNext" );
		Assert.Equal( "life=3 stage=2", Play.Saved() );
		// Stage two's labels show a target of 5000 and 20 moves.
		Assert.Equal( new[] { "5000", "20" }, new[] { "target1", "moves1" }.Select( Play.Label ) );

		Play.Stage( stage: 5 );
		Game.Do( "click BtnNext" );
		Assert.Equal( "life=3 stage=1", Play.Saved() );
		// Next from stage 5 wraps to stage 1, and the board is rebuilt with its 36 pieces.
		Assert.Equal( new[] { "3000", "10" }, new[] { "target1", "moves1" }.Select( Play.Label ) );
		Assert.Equal( 36, Host.Live<SAM_GameElement>().Count );
	}

	[Fact]
	public void RetryReloadsTheSameStage() {
		Play.Stage( stage: 3 );
		Game.Do( Play.Touch( Play.Kind().Take( 3 ) ) );
		Game.Do( "click BtnRetry" );
		// Retry restores stage three's full 30 moves and clears the score.
		Assert.Equal( new[] { "7000", "30" }, new[] { "target1", "moves2" }.Select( Play.Label ) );
		Assert.Equal( 0, SwipeAndMatch.CurrentScore );
		Assert.Equal( 36, Host.Live<SAM_GameElement>().Count );
	}

	[Fact]
	public void QuitEndsTheProgram() {
		Play.Stage();
		Game.Do( "click BtnQuit" );
		Assert.True( Host.quit );
	}
}
