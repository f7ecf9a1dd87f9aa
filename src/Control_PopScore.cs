/*
 * Writes a given integer score into label_score when that label is assigned, and otherwise does
 * nothing.
 */
using UnityEngine;

public class Control_PopScore : MonoBehaviour {

	public UILabel					label_score;

	//---------------------------------------------------------------
	// PUBLIC FUNCTION
	//---------------------------------------------------------------
	public void setScore1( int nScore ) {
		if( label_score != null ) {
			label_score.text		= nScore.ToString();
		}
	}

}
