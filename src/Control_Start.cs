/*
 * Start does nothing; method_gotoMain loads scene 2 asynchronously when it is invoked.
 */
using UnityEngine;

public class Control_Start : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	//---------------------------------------------------------------
	// PRIVATE FUNCTION
	//---------------------------------------------------------------
	void method_gotoMain() {
		Application.LoadLevelAsync( 2 );
	}
}
