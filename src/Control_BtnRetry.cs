/*
 * On click, reloads scene 2 asynchronously without changing the stored stage.
 */
using UnityEngine;

public class Control_BtnRetry : MonoBehaviour {

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void OnClick() {
		Application.LoadLevelAsync( 2 );
	}
}
