/*
 * Quits the application when the attached object receives OnClick.
 */
using UnityEngine;

public class Control_BtnQuit : MonoBehaviour {

	//---------------------------------------------------------------
	// LIFE CYCLE
	//---------------------------------------------------------------
	void OnClick() {
		Application.Quit();
	}
}
