/*
 * Drives a stage's labels and its win or lose flow. Start loads the stage and life from
 * PlayerPrefs into GlobalManager, derives the target and move budget, and fills the labels and
 * life icons. It then sends the FSM gotoFailed2 when no lives remain, or else sends setupFinished
 * and registers MyCheckBonusMethod as SwipeAndMatch's CheckBonusMethod. That callback spends a
 * move, mirrors the score, and picks win or failure once moves run out.
 */
using UnityEngine;

public class Control_Main : MonoBehaviour {
	PlayMakerFSM					fsm;

	public UILabel					label_target1;
	public UILabel					label_target2;
	public UILabel					label_moves1;
	public UILabel					label_moves2;
	public UILabel					label_score;

	public GameObject[]				arrLifeSprite				= new GameObject[GlobalManager.nTotalLife]; 

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void Awake() {

		fsm							= this.gameObject.transform.GetComponent<PlayMakerFSM>();


	}

	//---------------------------------------------------------------
	void Start() {
		// The stage must be set before the two setters below, which index their tables by
		// nCurrStage.
		GlobalManager.Instance().nCurrStage					= PlayerPrefs.GetInt( "stage" );
		GlobalManager.Instance().nLife						= PlayerPrefs.GetInt( "life" );
		GlobalManager.Instance().setCurrTarget();
		GlobalManager.Instance().setCurrMoves();

		label_target1.text									= GlobalManager.Instance().getCurrTarget().ToString();
		label_target2.text									= GlobalManager.Instance().getCurrTarget().ToString();

		label_moves1.text									= GlobalManager.Instance().getCurrMoves().ToString();
		label_moves2.text									= GlobalManager.Instance().getCurrMoves().ToString();

		UpdateLifePanel();
		if( fsm != null ) {
			// The callback is registered only in the else branch, so with zero lives this Start
			// never hooks up MyCheckBonusMethod.
			if( GlobalManager.Instance().nLife <= 0 ) {
				fsm.SendEvent( "gotoFailed2" );
			}
			else {
				fsm.SendEvent( "setupFinished" );
				setupCheckBonusMethod();
			}
		}
	}

	//---------------------------------------------------------------
	void setupCheckBonusMethod() {
		// Set the Delegateion method. 
		SwipeAndMatch.CheckBonusMethod				= MyCheckBonusMethod;
	}

	//---------------------------------------------------------------
	void MyCheckBonusMethod() {
		GlobalManager.Instance().CostMove();
		label_moves2.text							= GlobalManager.Instance().nMoves.ToString();

		// The score is copied from SwipeAndMatch rather than added up here.
		GlobalManager.Instance().nScore				= SwipeAndMatch.CurrentScore;
		label_score.text							= GlobalManager.Instance().nScore.ToString();

		if( GlobalManager.Instance().nMoves <= 0 ) {
			// Meeting the target exactly counts as a win: a score of 3000 against stage 1's target
			// of 3000 sends gotoWin.
			if( GlobalManager.Instance().nScore >= GlobalManager.Instance().nTarget ) {
				if( fsm != null ) {
					fsm.FsmVariables.GetFsmInt( "stageValue" ).Value = GlobalManager.Instance().nCurrStage;
					fsm.SendEvent( "gotoWin" );
				}
			}
			else {
				// A miss costs one life, which is saved at once; gotoFailed2 follows only when the
				// last life is gone.
				GlobalManager.Instance().CostLife();
				UpdateLifePanel();

				if( GlobalManager.Instance().nLife > 0 ) {
					if( fsm != null ) {
						fsm.SendEvent( "gotoFailed" );
					}
				}
				else {
					if( fsm != null ) {
						fsm.SendEvent( "gotoFailed2" );
					}
				}
			}
		}
	}

	//---------------------------------------------------------------
	public void UpdateLifePanel() {

		int length								= arrLifeSprite.Length;
		int nCurr								= GlobalManager.Instance().nLife;

		for( int i=0; i<length; ++i ) {
			// Shows the first nLife icons: with 2 lives and 3 icons, indices 0 and 1 are shown and
			// index 2 is hidden.
			if( i < nCurr ) {
				arrLifeSprite[i].SetActive( true );
			}
			else {
				arrLifeSprite[i].SetActive( false );
			}
		}

	}
}
