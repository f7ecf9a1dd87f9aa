/*
 * On click, advances the stored stage in GlobalManager, then loads scene 2 asynchronously.
 */
using UnityEngine;

public class Control_BtnNext : MonoBehaviour {

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void OnClick() {
		GlobalManager.Instance().gotoNextStage();
		Application.LoadLevelAsync( 2 );
	}
}
