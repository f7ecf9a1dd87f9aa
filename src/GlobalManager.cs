/*
 * Holds run-wide game state in a persistent instance: the current stage, lives, moves, score, and
 * the per-stage targets and move budgets. On start it seeds PlayerPrefs with full lives and stage
 * 1 where needed, then loads scene 1. Targets and moves are looked up by the 1-based nCurrStage.
 * CostLife and gotoNextStage write lives and stage back to PlayerPrefs at once.
 */
using UnityEngine;

public class GlobalManager : MonoBehaviour {
	public const int				totalstage						= 5;
	public const int				nTotalLife						= 3;

	static GlobalManager			g_Instance;		

	public int						nScore;
	public int						nMoves;
	public int						nLife;

	public int						nCurrStage						= 1;
	/// <summary>
	/// Stays at this value until setCurrTarget copies the stage's target in.
	/// </summary>
	public int						nTarget							= 99999;
	
	int[]							arrTarget						= new int[totalstage]; 
	int[]							arrMoves						= new int[totalstage]; 

	//---------------------------------------------------------------
	// PUBLIC FUNCTION
	//---------------------------------------------------------------
	public static GlobalManager Instance() {
		return g_Instance;
	}

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void Awake() {
		DontDestroyOnLoad( this );

		g_Instance											= this;

		// The tables are indexed by stage minus one: stage 3 reads index 2, which gives a target
		// of 7000 and 30 moves.
		arrTarget[0]										= 3000;
		arrTarget[1]										= 5000;
		arrTarget[2]										= 7000;
		arrTarget[3]										= 9000;
		arrTarget[4]										= 11000;

		arrMoves[0]											= 10;
		arrMoves[1]											= 20;
		arrMoves[2]											= 30;
		arrMoves[3]											= 40;
		arrMoves[4]											= 50;
	}

	//---------------------------------------------------------------
	void Start() {
		int myLife											= PlayerPrefs.GetInt( "life" );
		// GetInt returns 0 for a missing key, so a first run, or a run saved with zero lives, is
		// reset to 3 lives.
		if( myLife <= 0 ) {
			PlayerPrefs.SetInt( "life", nTotalLife );
		}

		int myStage											= PlayerPrefs.GetInt( "stage" );
		if( myStage <= 0 ) {
			PlayerPrefs.SetInt( "stage", 1 );
		}
		PlayerPrefs.Save();

		// Scene 1 loads only after the defaults have been saved.
		Application.LoadLevel( 1 );
	}

	private void OnApplicationFocus(bool focusStatus) {
		GL.InvalidateState();
	}

	//---------------------------------------------------------------
	// PUBLIC FUNCTION
	//---------------------------------------------------------------
	public void setCurrTarget() {
		// A stage out of range leaves nTarget unchanged, while getCurrTarget returns 0 for the
		// same stage.
		if( nCurrStage < 1 || nCurrStage > totalstage ) {
			return;
		}

		nTarget						= arrTarget[nCurrStage-1];
	}

	//---------------------------------------------------------------
	public int getCurrTarget() {
		if( nCurrStage < 1 || nCurrStage > totalstage ) {
			return 0;
		}
		
		return arrTarget[nCurrStage-1];
	}

	//---------------------------------------------------------------
	public void setCurrMoves() {
		if( nCurrStage < 1 || nCurrStage > totalstage ) {
			return;
		}
		
		nMoves						= arrMoves[nCurrStage-1];
	}

	//---------------------------------------------------------------
	public int getCurrMoves() {
		if( nCurrStage < 1 || nCurrStage > totalstage ) {
			return 0;
		}
		
		return arrMoves[nCurrStage-1];
	}

	//---------------------------------------------------------------
	public void CostLife() {
		// Lives are clamped at 0 and saved at once, while CostMove only changes the value in
		// memory.
		nLife--;

		if( nLife <= 0 ) {
			nLife					= 0;
		}

		PlayerPrefs.SetInt( "life", nLife );
		PlayerPrefs.Save();
	}

	//---------------------------------------------------------------
	public void CostMove() {
		nMoves--;
		
		if( nMoves < 0 ) {
			nMoves					= 0;
		}
	}

	//---------------------------------------------------------------
	public void gotoNextStage() {
		// Wraps from the last stage back to the first: 5 becomes 1, and 3 becomes 4.
		if( nCurrStage >= totalstage ) {
			nCurrStage				= 1;
		}
		else {
			nCurrStage++;
		}

		PlayerPrefs.SetInt( "stage", nCurrStage );
		PlayerPrefs.Save();
	}
}
